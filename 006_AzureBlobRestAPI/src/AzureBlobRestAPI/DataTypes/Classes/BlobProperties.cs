using System;

namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// The properties of a blob as the Blob service lists them.
    /// ContentMD5 is the base64 form of the content's 16-byte MD5 digest, empty when the
    /// service has none.
    /// </summary>
    public class BlobProperties
    {
        public string ContentMD5 { get; set; }

        public long ContentLength { get; set; }

        public string ContentType { get; set; }

        public string Etag { get; set; }

        public DateTimeOffset? LastModified { get; set; }
    }
}
