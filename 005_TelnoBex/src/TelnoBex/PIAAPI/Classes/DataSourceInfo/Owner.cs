// Owner: the service that owns a data-source property (written from its callers, OwnerConverter and DataSourceInfo.Properties; no copy of it was in the repo).
namespace TelnoBex.PIAAPI.Classes.DataSourceInfo
{
    public enum Owner
    {
        AutomatedFeatureInformation,
        ExtendedWarranty,
        Mpl,
        ProductInformationApi
    }
}
