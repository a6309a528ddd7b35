using System;
using System.Collections.Generic;

namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// The result of listing a container (HelperFunctions.ListAllBlobs):
    /// every blob of every page, or, when the listing failed, the blobs listed
    /// before the failure and the Exception.
    /// </summary>
    public class BlobListResponse
    {
        public string Container { get; set; }

        public List<BlobItem> Blobs { get; set; } = new List<BlobItem>();

        public Exception Exception { get; set; }
    }
}
