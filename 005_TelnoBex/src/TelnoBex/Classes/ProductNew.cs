using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    /// <summary>
    /// One product of the catalogue.
    /// The catalogue JSON is a list of these records; the JSON names follow the camelCase keys of
    /// the sibling records (Files, Properties, AxisFamily). Members marked JsonIgnore/XmlIgnore are
    /// run-time state: the attached Config, the local folder, the list's UI flags and the
    /// instance data that AxisCamera copies onto a clone.
    /// </summary>
    [Serializable]
    public class ProductNew : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the setters of the members a view shows (Selected, IsFavorite, ImageInternal...).
        /// Not copied by Clone.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #region catalogue fields

        /// <summary>
        /// The product's PIA id: the key the PIA items, the site designer settings (piaId) and the
        /// camera families (PIAID) match products by.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// Same value as Id: the product id searches and exports collect.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public long ProductId => Id;

        [JsonProperty("refId")]
        public string RefId { get; set; }

        /// <summary>
        /// The id of the product's page, which the product page paths and addresses are named by.
        /// </summary>
        [JsonProperty("productPageId")]
        public long ProductPageId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("series")]
        public string Series { get; set; }

        /// <summary>
        /// The display category; the catalogue loaders normalise it (from Properties'
        /// official/product categories and fixed renames) after keeping the received value in
        /// CategoryOriginal.
        /// </summary>
        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("categoryOriginal")]
        public string CategoryOriginal { get; set; }

        /// <summary>
        /// The unit system of the product's family ("Metric"/"Imperial"); it names the folder
        /// the family files are stored in.
        /// </summary>
        [JsonProperty("productSystem")]
        public string ProductSystem { get; set; }

        /// <summary>
        /// True when the product is available; unavailable products are drawn on a coral background.
        /// </summary>
        [JsonProperty("state")]
        public bool State { get; set; }

        [JsonProperty("dateAdded")]
        public DateTime DateAdded { get; set; }

        /// <summary>
        /// File name of the product picture; when empty the picture is "{Id}.jpg".
        /// </summary>
        [JsonProperty("image")]
        public string Image { get; set; }

        [JsonProperty("files")]
        public Files Files { get; set; }

        [JsonProperty("properties")]
        public Properties Properties { get; set; }

        #endregion

        #region run-time state

        /// <summary>
        /// The configuration (urls) attached by the loaders.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Config Config { get; set; }

        /// <summary>
        /// Path of the picture the product browser shows, set by the loaders.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public string ImageToShow { get; set; }

        private string _localFolderBase;

        /// <summary>
        /// The common local folder the product's local files (family files, images) live under;
        /// set by the catalogue caches from the plug-in settings on every load.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public string LocalFolderBase
        {
            get => _localFolderBase;
            set
            {
                if (_localFolderBase == value) return;
                _localFolderBase = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null when not known; false for a product that is only online.
        /// </summary>
        [JsonProperty("local", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Local { get; set; }

        private bool _selected;

        [JsonIgnore, XmlIgnore]
        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                OnPropertyChanged();
            }
        }

        private bool _isPreSelected;

        [JsonIgnore, XmlIgnore]
        public bool IsPreSelected
        {
            get => _isPreSelected;
            set
            {
                if (_isPreSelected == value) return;
                _isPreSelected = value;
                OnPropertyChanged();
            }
        }

        private bool _isFavorite;

        [JsonIgnore, XmlIgnore]
        public bool IsFavorite
        {
            get => _isFavorite;
            set
            {
                if (_isFavorite == value) return;
                _isFavorite = value;
                OnPropertyChanged();
            }
        }

        private bool _updateAvailable;

        /// <summary>
        /// Set when the online catalogue holds a newer version than the local one.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public bool UpdateAvailable
        {
            get => _updateAvailable;
            set
            {
                if (_updateAvailable == value) return;
                _updateAvailable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Identifies a product across the online and the local list: the same product in the
        /// same unit system, whatever its file version.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public string Key => string.Format("{0}|{1}", Id, ProductSystem);

        [NonSerialized]
        private System.Drawing.Image _imageInternal;

        /// <summary>
        /// The product picture. Read lazily from the product's image file (Image, or "{Id}.jpg",
        /// in LocalFolderBase\Images) when none was set; setting it raises PropertyChanged.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public System.Drawing.Image ImageInternal
        {
            get
            {
                string imageName = !string.IsNullOrEmpty(Image) ? Image : (Id > 0 ? Id + ".jpg" : null);
                if (_imageInternal == null && !string.IsNullOrEmpty(LocalFolderBase) && imageName != null)
                {
                    string path = Path.Combine(LocalFolderBase, "Images", imageName);
                    if (File.Exists(path))
                    {
                        try
                        {
                            // Read through a copy so the file is not kept locked by the image.
                            _imageInternal = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
                        }
                        catch (Exception)
                        {
                            _imageInternal = null;
                        }
                    }
                }
                return _imageInternal;
            }
            set
            {
                if (ReferenceEquals(_imageInternal, value)) return;
                _imageInternal = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region placed-instance data (AxisCamera.AddProductInfo, on a clone)

        [JsonIgnore, XmlIgnore] public string Level { get; set; }
        [JsonIgnore, XmlIgnore] public string CameraName { get; set; }
        [JsonIgnore, XmlIgnore] public string CameraNumber { get; set; }
        [JsonIgnore, XmlIgnore] public long FamilyInstanceId { get; set; }
        [JsonIgnore, XmlIgnore] public string FamilyName { get; set; }
        [JsonIgnore, XmlIgnore] public BindingList<FamilySymbolSelection> SymbolNames { get; set; }
        [JsonIgnore, XmlIgnore] public string FOVTilt { get; set; }
        [JsonIgnore, XmlIgnore] public double FOVTiltValue { get; set; }
        [JsonIgnore, XmlIgnore] public string FOVPan { get; set; }
        [JsonIgnore, XmlIgnore] public double FOVPanValue { get; set; }
        [JsonIgnore, XmlIgnore] public string FOVActualFocalLength { get; set; }
        [JsonIgnore, XmlIgnore] public double FOVActualFocalLengthValue { get; set; }
        [JsonIgnore, XmlIgnore] public string FOVDesiredFocalLength { get; set; }
        [JsonIgnore, XmlIgnore] public double FOVDesiredFocalLengthValue { get; set; }
        [JsonIgnore, XmlIgnore] public string FOVDistanceToObject { get; set; }
        [JsonIgnore, XmlIgnore] public double FOVDistanceToObjectValue { get; set; }
        [JsonIgnore, XmlIgnore] public string FOVUpperLimit { get; set; }
        [JsonIgnore, XmlIgnore] public double FOVUpperLimitValue { get; set; }
        [JsonIgnore, XmlIgnore] public string FOVBottomLimit { get; set; }
        [JsonIgnore, XmlIgnore] public double FOVBottomLimitValue { get; set; }
        [JsonIgnore, XmlIgnore] public string FOVTargetResolution { get; set; }
        [JsonIgnore, XmlIgnore] public int FOVTargetResolutionValue { get; set; }
        [JsonIgnore, XmlIgnore] public bool CorridorFormat { get; set; }
        [JsonIgnore, XmlIgnore] public int CorridorFormatValue { get; set; }

        // Update tool (ZalbeNo) row data: the placed type, the catalogue's replacements and the symbol chosen for it.
        [JsonIgnore, XmlIgnore] public string RevitFamilySymbolName { get; set; }
        [JsonIgnore, XmlIgnore] public string RevitFullName => string.Format("{0}: {1}", FamilyName, RevitFamilySymbolName);
        [JsonIgnore, XmlIgnore] public List<Replacement> Replacement { get; set; }
        [JsonIgnore, XmlIgnore] public FamilySymbolSelection SelectedSymbol { get; set; }
        [JsonIgnore, XmlIgnore] public UpdateType UpdateType { get; set; }
        [JsonIgnore, XmlIgnore] public bool IsCategory { get; set; }
        [JsonIgnore, XmlIgnore] public int NodeId { get; set; }
        [JsonIgnore, XmlIgnore] public int ParentNodeId { get; set; }

        #endregion

        /// <summary>
        /// True when this product's family file version is higher than other's.
        /// </summary>
        public bool IsNewerThan(ProductNew other)
        {
            if (other == null) return true;
            return (Files?.Version ?? 0) > (other.Files?.Version ?? 0);
        }

        /// <summary>
        /// The product's family file (Files.Rfa) and its type catalogue (Files.Txt) that are on disk,
        /// each under LocalFolderBase; empty when no local folder is set.
        /// </summary>
        public List<FileInfo> GetLocalFile()
        {
            var local = new List<FileInfo>();
            if (string.IsNullOrEmpty(LocalFolderBase) || Files == null) return local;
            foreach (string path in new[] { Files.Rfa, Files.Txt })
            {
                if (string.IsNullOrEmpty(path)) continue;
                var file = new FileInfo(Path.Combine(LocalFolderBase, path.TrimStart('\\', '/')));
                if (file.Exists) local.Add(file);
            }
            return local;
        }

        /// <summary>
        /// A copy that can take instance data or UI flags without touching the catalogue's
        /// element: Files and Properties are copied too, the event's subscribers are not.
        /// </summary>
        public ProductNew Clone()
        {
            var clone = (ProductNew)MemberwiseClone();
            clone.PropertyChanged = null;
            if (Files != null)
            {
                clone.Files = new Files { File = Files.File, Filename = Files.Filename, Txt = Files.Txt, Rfa = Files.Rfa, Version = Files.Version };
            }
            if (Properties != null)
            {
                clone.Properties = JsonConvert.DeserializeObject<Properties>(JsonConvert.SerializeObject(Properties));
            }
            return clone;
        }

        /// <summary>
        /// The catalogue JSON (an array of products) to a list; "null" gives null.
        /// </summary>
        public static List<ProductNew> FromJson(string json) => JsonConvert.DeserializeObject<List<ProductNew>>(json);

        /// <summary>
        /// A product list to catalogue JSON, with the same default settings as SerializeProductNew.ToJson.
        /// </summary>
        public static string ListToJson(List<ProductNew> products) => JsonConvert.SerializeObject(products);
    }
}
