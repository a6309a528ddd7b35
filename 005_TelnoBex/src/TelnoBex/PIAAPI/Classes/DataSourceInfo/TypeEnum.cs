// TypeEnum: the value type of a data-source property (used by DataSourceTypeConverter and DataSourceInfo.Properties).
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
