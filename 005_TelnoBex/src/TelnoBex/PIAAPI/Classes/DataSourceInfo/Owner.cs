// Owner: the service that owns a data-source property (used by OwnerConverter and DataSourceInfo.Properties).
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
