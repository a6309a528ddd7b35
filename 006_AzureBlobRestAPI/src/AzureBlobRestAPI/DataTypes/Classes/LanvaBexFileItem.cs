using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace AzureBlobRestAPI.DataTypes.Classes
{
    /// <summary>
    /// A family file of a content container: the
    /// fields of LanvaBexItem, the family's type names (metadata FamilyTypes, comma-separated) and
    /// the product id its picture belongs to (metadata ImageId).
    /// </summary>
    public class LanvaBexFileItem : LanvaBexItem
    {
        /// <summary>
        /// The TypeFileVersion the content manager marks in the Installer column.
        /// </summary>
        public const string AllowInstallerTypeText = "AllowInstaller";

        public LanvaBexFileItem(BlobItem blob)
            : base(blob)
        {
        }

        /// <summary>
        /// The local file's name (the grid's file column).
        /// </summary>
        [Display(Order = 7)]
        public string RevitFile => LocalFile?.Name;

        [Display(Order = 8)]
        public string Installer { get; set; }

        [Display(Order = 9)]
        public string ImageId { get; set; }

        /// <summary>The name of the image blob shown for this file (its Image metadata).</summary>
        [Browsable(false)]
        public string ImgBlobName => Image;

        /// <summary>A type of the family once the file has been opened; null until then.</summary>
        [Browsable(false)]
        public Autodesk.Revit.DB.FamilySymbol FamilySample { get; set; }

        /// <summary>
        /// Set when the family name was taken from the source-of-truth container.
        /// </summary>
        [Browsable(false)]
        public bool FamilyNameOverridden { get; set; }

        [Browsable(false)]
        public List<string> FamilyTypeNames { get; set; } = new List<string>();

        [Display(Order = 10)]
        public string FamilyTypes => string.Join(",", FamilyTypeNames ?? new List<string>());

        public override Dictionary<string, string> Metadata
        {
            get
            {
                var dictionary = base.Metadata;
                dictionary["FamilyTypes"] = FamilyTypes;
                dictionary["ImageId"] = ImageId;
                return dictionary;
            }

            set
            {
                base.Metadata = value;
                if (value == null)
                {
                    return;
                }

                if (value.TryGetValue("FamilyTypes", out var familyTypes))
                {
                    FamilyTypeNames = (familyTypes ?? string.Empty).Split(',').Where(t => t.Length > 0).ToList();
                }

                if (value.TryGetValue("ImageId", out var imageId))
                {
                    ImageId = imageId;
                }
            }
        }
    }
}
