// TypeEnum: the kind of a product-information item (written from its callers, TypeEnumConverter and Item/ItemSmall; no copy of it was in the repo).
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    public enum TypeEnum
    {
        Environment,
        ModelElement,
        Product,
        ProductVariant
    }
}
