namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// A picture of the images container (written from its callers; no copy was in the repo).
    /// </summary>
    public class LanvaBexImageItem : LanvaBexItem
    {
        public LanvaBexImageItem(BlobItem blob)
            : base(blob)
        {
        }
    }
}
