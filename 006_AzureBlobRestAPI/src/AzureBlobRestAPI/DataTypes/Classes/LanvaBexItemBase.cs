using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;

namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// What every row of the content manager holds: the blob (an empty BlobItem for a file that exists only locally), its local file, its
    /// selection and the metadata written with it. The derived items map their own fields to and from
    /// Metadata.
    /// </summary>
    public abstract class LanvaBexItemBase
    {
        private string _blobName;

        protected LanvaBexItemBase(BlobItem blob)
        {
            Blob = blob ?? new BlobItem();
        }

        [Browsable(false)]
        public BlobItem Blob { get; set; }

        /// <summary>
        /// The blob's name in its container: the name set here, else the listed blob's name (empty
        /// for a file that was never uploaded).
        /// </summary>
        [Display(Order = 0)]
        public string BlobName
        {
            get => _blobName ?? Blob?.Name ?? string.Empty;
            set => _blobName = value;
        }

        [Browsable(false)]
        public FileInfo LocalFile { get; set; }

        public virtual bool Selected { get; set; }

        /// <summary>Not read by the content manager, whose grids bind their row check boxes (CheckBoxSelectorField) to Selected.</summary>
        public bool IsParentFolder { get; set; }

        [Display(Order = 20)]
        public string AxisVersion { get; set; }

        [Display(Order = 21)]
        public string VersionComment { get; set; }

        [Display(Order = 22)]
        public string Timestamp { get; set; }

        [Browsable(false)]
        public abstract Dictionary<string, string> Metadata { get; set; }
    }
}
