// StatusEnum: an item's download status (written from its caller Item.Status; no copy of it was in the repo).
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
