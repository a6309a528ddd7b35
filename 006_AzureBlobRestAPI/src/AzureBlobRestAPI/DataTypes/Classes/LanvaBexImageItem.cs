namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// A picture of the images container.
    /// </summary>
    public class LanvaBexImageItem : LanvaBexItem
    {
        public LanvaBexImageItem(BlobItem blob)
            : base(blob)
        {
        }
    }
}
