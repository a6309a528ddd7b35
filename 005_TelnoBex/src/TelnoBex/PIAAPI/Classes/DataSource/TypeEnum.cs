// TypeEnum: the kind of a product-information item (used by TypeEnumConverter and Item/ItemSmall).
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
