namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// An installer of the installers container (written from its callers; no copy was in the repo).
    /// </summary>
    public class LanvaBexInstallerItem : LanvaBexItem
    {
        public LanvaBexInstallerItem(BlobItem blob)
            : base(blob)
        {
        }
    }
}
