using System.ComponentModel;

namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// The rows of one content container.
    /// </summary>
    public class LanvaBexItemCollection
    {
        public LanvaBexItemCollection(string container)
        {
            Container = container;
        }

        public string Container { get; set; }

        public BindingList<LanvaBexFileItem> Files { get; set; } = new BindingList<LanvaBexFileItem>();
    }
}
