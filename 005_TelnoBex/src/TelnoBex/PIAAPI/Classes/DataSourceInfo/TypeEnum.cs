// TypeEnum: the value type of a data-source property (written from its callers, DataSourceTypeConverter and DataSourceInfo.Properties; no copy of it was in the repo).
namespace TelnoBex.PIAAPI.Classes.DataSourceInfo
{
    public enum TypeEnum
    {
        Boolean,
        Category,
        Datetime,
        Float,
        Int,
        Json,
        Largetext,
        Range,
        String
    }
}
