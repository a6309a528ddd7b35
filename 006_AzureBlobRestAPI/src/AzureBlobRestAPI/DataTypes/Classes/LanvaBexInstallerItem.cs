namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// An installer of the installers container.
    /// </summary>
    public class LanvaBexInstallerItem : LanvaBexItem
    {
        public LanvaBexInstallerItem(BlobItem blob)
            : base(blob)
        {
        }
    }
}
