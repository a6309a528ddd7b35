using System;
using System.Collections.Generic;

namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// A blob of a container listing. An empty
    /// BlobItem (no name, no properties) stands for a local file that has no blob yet.
    /// </summary>
    public class BlobItem
    {
        public string Name { get; set; }

        public BlobProperties Properties { get; set; }

        /// <summary>
        /// The blob's metadata (x-ms-meta-* without the prefix); names compare without case, as the
        /// service treats them.
        /// </summary>
        public Dictionary<string, string> Metadata { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
