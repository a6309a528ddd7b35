// StatusEnum: an item's download status (Item.Status).
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    public enum StatusEnum
    {
        Available,
        Downloaded,
        UpdateAvailable,
        Discontinued
    }
}
