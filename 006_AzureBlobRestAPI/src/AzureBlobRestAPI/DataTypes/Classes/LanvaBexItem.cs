namespace AzureBlobRestAPI.DataTypes.Classes
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    /// <summary>
    /// Holds the informtion of a blob in azure storage. This object corrolates with the Axis data point.
    /// </summary>
    public class LanvaBexItem : LanvaBexItemBase
    {
        private bool _selected;

        private string _id;

        private string _familyname = string.Empty;

        private string _familyfilename;

        private string _image;

        private string _version;

        private string _typeFileVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="LanvaBexItem" /> class.
        /// </summary>
        /// <param name="blob">The BLOB.</param>
        public LanvaBexItem(BlobItem blob)
            : base(blob)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="LanvaBexItem" /> is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if selected; otherwise, <c>false</c>.
        /// </value>
        [Display(Order = 1)]
        public override bool Selected
        {
            get => _selected;
            set => _selected = value;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [Display(Order = 2)]
        public string Id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// Gets or sets the name of the family.
        /// </summary>
        /// <value>
        /// The name of the family.
        /// </value>
        [Display(Order = 3)]
        public string FamilyName
        {
            get => _familyname;
            set
            {
                // Without a stored name, the extension can only come from the value itself, so the
                // value is kept whole as the file name.
                if (string.IsNullOrEmpty(Blob.Name))
                {
                    // ".txt" is checked before ".xml". Replace removes every occurrence, so
                    // "a.txt" gives the family name "a" and the file name "a.txt".
                    if (value.Contains(".txt"))
                    {
                        FamilyFileName = value;
                        _familyname = value.Replace(".txt", string.Empty);
                    }
                    else if (value.Contains(".xml"))
                    {
                        FamilyFileName = value;
                        _familyname = value.Replace(".xml", string.Empty);
                    }
                    else
                    {
                        // A value with neither extension leaves FamilyFileName as it was.
                        _familyname = value;
                    }
                }
                else
                {
                    _familyname = value;
                    // The extension is whatever follows the last underscore of the stored name, so
                    // a stored name "Door_rfa" with family "Door" gives the file name "Door.rfa".
                    var index = Blob.Name.LastIndexOf('_');
                    // With no underscore, or an underscore as the last character, the whole stored
                    // name is used instead, so "Door" gives "Door.Door".
                    var extension = ((index >= 0) && (index < (Blob.Name.Length - 1)))
                                   ? Blob.Name.Substring(index + 1)
                                   : Blob.Name;
                    FamilyFileName = _familyname + "." + extension;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the family file.
        /// </summary>
        /// <value>
        /// The name of the family file.
        /// </value>
        [Display(Order = 4)]
        public string FamilyFileName
        {
            get => _familyfilename;
            set => _familyfilename = value;
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        [Display(Order = 5)]
        public string Image
        {
            get => _image;
            set => _image = value;
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [Display(Order = 6)]
        public string Version
        {
            get => _version;
            set => _version = value;
        }

        /// <summary>
        /// Gets or sets the type of the file version.
        /// </summary>
        /// <value>
        /// The type of the file version.
        /// </value>
        [Display(Order = 29)]
        public string TypeFileVersion
        {
            get => _typeFileVersion;
            set => _typeFileVersion = value;
        }

        /// <summary>
        /// Gets the identifier as int.
        /// </summary>
        /// <value>
        /// The identifier as int.
        /// </value>
        [Browsable(false)]
        public int IdAsInt
        {
            get
            {
                // TryParse sets the result to 0 on failure, so the -1 is overwritten. A null,
                // empty, non-numeric or out-of-range Id yields 0, for example "12x" gives 0.
                var result = -1;
                int.TryParse(Id, out result);
                return result;
            }
        }

        /// <summary>
        /// Gets the identifier as long.
        /// </summary>
        /// <value>
        /// The identifier as long.
        /// </value>
        [Browsable(false)]
        public long IdAsLong
        {
            get
            {
                // As with IdAsInt, a failed parse yields 0 rather than -1.
                long result = -1;
                long.TryParse(Id, out result);
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the metadata.
        /// </summary>
        /// <value>
        /// The metadata.
        /// </value>
        public override Dictionary<string, string> Metadata
        {
            get
            {
                // Values may be null when fields are unset. FamilyFileName and TypeFileVersion are
                // not written, because FamilyFileName is rebuilt when FamilyName is read back.
                return new Dictionary<string, string>
                    {
                    { "AxisVersion", AxisVersion }, { "Version", Version }, { "FamilyName", FamilyName }, { "Id", Id },
                    { "Image", Image }, { "Versioncomment", VersionComment },
                    { "Timestamp", Timestamp }
                    };
            }

            set
            {
                // A null dictionary leaves every field unchanged, and a missing key leaves its
                // field at its current value.
                if (value == null)
                {
                    return;
                }

                if (value.TryGetValue("AxisVersion", out var axisVersion))
                {
                    // AxisVersion and Timestamp come from the base item and are written back
                    // through its setters.
                    AxisVersion = axisVersion;
                }

                if (value.TryGetValue("AxisVersion", out axisVersion))
                {
                    AxisVersion = axisVersion;
                }

                if (value.TryGetValue("Version", out var version))
                {
                    Version = version;
                }

                if (value.TryGetValue("Version", out version))
                {
                    Version = version;
                }

                // Setting FamilyName also recomputes FamilyFileName from the stored name, so the
                // file name follows the stored family name.
                if (value.TryGetValue("FamilyName", out var familyName))
                {
                    FamilyName = familyName;
                }

                if (value.TryGetValue("FamilyName", out familyName))
                {
                    FamilyName = familyName;
                }

                if (value.TryGetValue("Id", out var id))
                {
                    Id = id;
                }

                if (value.TryGetValue("Id", out id))
                {
                    Id = id;
                }

                if (value.TryGetValue("Image", out var image))
                {
                    Image = image;
                }

                if (value.TryGetValue("Image", out image))
                {
                    Image = image;
                }

                if (value.TryGetValue("Timestamp", out var timestamp))
                {
                    Timestamp = timestamp;
                }

                if (value.TryGetValue("Timestamp", out timestamp))
                {
                    Timestamp = timestamp;
                }

                if (value.TryGetValue("Versioncomment", out var versionComment))
                {
                    VersionComment = versionComment;
                }

                // "Commit_Message" is read after "Versioncomment", so it wins when both keys are
                // present.
                if (value.TryGetValue("Commit_Message", out versionComment))
                {
                    VersionComment = versionComment;
                }
            }
        }
    }
}
