/*
 * Wraps a SettingsItem and its ProductNew so a bound view can show them. Most properties read
 * straight through to the wrapped item, a few build display text, and image changes on the product
 * are forwarded as change notifications so the photo refreshes. Members marked Browsable(false)
 * stay hidden from property grids and similar designers. Speaker and SystemController build new
 * settings items by copying the shared fields of an existing one, and the other small classes are
 * plain property bags for settings values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Forms;
using TelnoBex.Classes;
using Color = System.Drawing.Color;
using log4net;
using Newtonsoft.Json;
using DB = Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class SiteDesignerSettingsItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Assigning through the ProductNew setter, not the field, is what hooks the product's
        /// change event, so image updates reach this wrapper from the start.
        /// </summary>
        public SiteDesignerSettingsItem(SettingsItem item, ProductNew productNew)
        {
            SettingsItem = item;
            ProductNew = productNew;
        }

        /// <summary>
        /// The passthru properties below, along with IsUnplaced and IsRevitOrigin, dereference this
        /// object without a null check, so it must be set before any of them is read.
        /// </summary>
        [Browsable(false)]
        public SettingsItem SettingsItem { get; set; }
        public bool Selected { get; set; }

        #region Passthru properties
        [Browsable(false)]
        public List<Networksetting> NetworkSettings => SettingsItem.networkSettings;
        [Browsable(false)]
        public string Id => SettingsItem.id;
        /// <summary>
        /// ElementId is the only passthru with a setter. Writes go straight into the wrapped item,
        /// which is where IsUnplaced and PlacingStatus read it.
        /// </summary>
        public long? ElementId { get => SettingsItem.ElementId; set => SettingsItem.ElementId = value; }
        [Browsable(false)]
        public string Revision => SettingsItem.revision;
        public string Name => SiteDesignerSettings.GetCameraName(SettingsItem);
        public string Number => SiteDesignerSettings.GetCameraNumber(SettingsItem);
        public string Description => SettingsItem.description;
        public string Notes => SettingsItem.notes;
        [Browsable(false)]
        public int Quantity => SettingsItem.quantity;
        public List<Accessory> Accessories => SettingsItem.accessories;
        [Browsable(false)]
        public string LinkedId => SettingsItem.linkedId;
        public MountingEnvironment Environment => SettingsItem.environment;
        public string ModelName => SettingsItem.modelName;
        public string ModelShortName => SettingsItem.modelShortName;
        public string ProductVariantName => SettingsItem.productVariantName;
        public long? PiaId => SettingsItem.piaId;
        public string RecordingScenarioName => SettingsItem.recordingScenarioName;
        /// <summary>
        /// Falls back to "Not Set" for a null or empty name, so "" shows as "Not Set".
        /// </summary>
        public string RecordingScenario => (!string.IsNullOrEmpty(RecordingScenarioName)) ? RecordingScenarioName : "Not Set";
        #endregion Passthru

        /// <summary>
        /// Joins parts with " • ", but only the environment name is ever added. The result is
        /// either empty or one formatted name, for example "INDOOR_WALL" gives "Indoor Wall".
        /// </summary>
        public string DetailInfo
        {
            get
            {
                List<string> items = new List<string>();
                if ((Environment != null) && (!string.IsNullOrEmpty(Environment.name)))
                    items.Add(GetTitleCaseWithoutUnderscores(Environment.name));
                return string.Join(" • ", items);
            }
        }

        /// <summary>
        /// Splits camelCase and separator-delimited text into title-cased words. For example,
        /// "outdoorWall_mount" becomes "outdoor Wall_mount" after the camel pass, splits into
        /// outdoor, Wall and mount, and returns "Outdoor Wall Mount".
        /// </summary>
        string GetTitleCaseWithoutUnderscores(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return string.Empty;

            // Step 1: CamelCase → space boundaries
            StringBuilder camelSplit = new StringBuilder();
            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];

                if (char.IsUpper(c) && i > 0)
                {
                    char prev = input[i - 1];
                    // A space is inserted only at a lower-to-upper change, so a capital run such
                    // as "PTZ" stays one word and later becomes "Ptz".
                    if (char.IsLower(prev) && prev != ' ' && prev != '_' && prev != '-')
                        camelSplit.Append(' ');
                }

                camelSplit.Append(c);
            }

            string[] words = camelSplit
                .ToString()
                .Split(new[] { ' ', '_', '-' }, StringSplitOptions.RemoveEmptyEntries);

            // Input made only of separators, such as "__-", leaves no words after
            // RemoveEmptyEntries.
            if (words.Length == 0)
                return string.Empty;

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < words.Length; i++)
            {
                if (i > 0)
                    sb.Append(' ');

                string word = words[i];

                if (word.Length > 0)
                {
                    // The invariant casing calls keep the result the same whatever the current
                    // culture is.
                    sb.Append(char.ToUpperInvariant(word[0]));

                    if (word.Length > 1)
                        sb.Append(word.Substring(1).ToLowerInvariant());
                }
            }

            return sb.ToString();
        }


        ProductNew _productNew;

        public ProductNew ProductNew
        {
            get
            {
                return _productNew;
            }

            // The handler is detached from the old product before the new one is stored, so a
            // replaced product no longer drives refreshes. Assigning the same instance again
            // leaves exactly one subscription.
            set
            {
                if (_productNew != null)
                    _productNew.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ProductNew_PropertyChanged);

                _productNew = value;

                if (_productNew != null)
                    _productNew.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ProductNew_PropertyChanged);

                OnPropertyChanged(nameof(ProductNew));
            }
        }

        int _PhotoVersion;
        /// <summary>
        /// PhotoVersion is a counter that rises by one on every photo change, which gives bindings
        /// a value that differs each time.
        /// </summary>
        public int PhotoVersion
        {
            get { return _PhotoVersion; }
            private set
            {
                _PhotoVersion = value;
                OnPropertyChanged(nameof(PhotoVersion));
            }
        }

        /// <summary>
        /// Raises two notifications: PhotoVersion through its setter, then ProductNew, so views
        /// bound to either one re-read the photo.
        /// </summary>
        public void RaisePhotoChanged()
        {
            PhotoVersion++;
            OnPropertyChanged(nameof(ProductNew));
        }

        /// <summary>
        /// Only ImageInternal changes trigger a refresh. All other product property changes are
        /// ignored here.
        /// </summary>
        private void ProductNew_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ProductNew.ImageInternal))
            {
                RaisePhotoChanged();
            }
        }

        /// <summary>
        /// Null when there is no product or the product has no image yet.
        /// </summary>
        public System.Drawing.Image Photo => ProductNew != null ? ProductNew.ImageInternal : null;

        public bool IsUnplaced => !SettingsItem.ElementId.HasValue;

        /// <summary>
        /// Starts as Unknown and is only changed by outside assignment. The setter raises no change
        /// notification.
        /// </summary>
        private Forms.ModelAvailability modelAvailability = Forms.ModelAvailability.Unknown;

        /// <summary>
        /// Derived from ElementId: null gives NotPlaced, and any value gives Placed.
        /// </summary>
        public Forms.PlacementStatus PlacingStatus => (IsUnplaced) ? PlacementStatus.NotPlaced : PlacementStatus.Placed;

        public Forms.ModelAvailability ModelAvailability { get => modelAvailability; set => modelAvailability = value; }

        bool hasUnavailableLens = false;
        public bool HasUnavailableLens { get => hasUnavailableLens; set => hasUnavailableLens = value; }


        /// <summary>
        /// A null linkedId yields null, which is not equal to true, so this is false. The prefix
        /// match is case-sensitive.
        /// </summary>
        public bool IsRevitOrigin => SettingsItem.linkedId?.StartsWith("REVIT_ORIGIN", StringComparison.Ordinal) == true;

        /// <summary>
        /// Shows "Loading image…" only while a product exists but its image is still null. It is
        /// empty both when the photo is present and when there is no product at all.
        /// </summary>
        public string PhotoTooltip => Photo == null && ProductNew != null ? "Loading image…" : string.Empty;

    }

    #region Earlier

    public class Speaker : SettingsItem
    {
        /// <summary>
        /// A null baseItem returns early and leaves every field at its default. Otherwise, the list
        /// fields are shared with baseItem, not duplicated.
        /// </summary>
        public Speaker(SettingsItem baseItem)
        {
            if (baseItem == null)
                return;

            id = baseItem.id;
            linkedId = baseItem.linkedId;
            revision = baseItem.revision;
            description = baseItem.description;
            name = baseItem.name;
            notes = baseItem.notes;
            quantity = baseItem.quantity;
            networkSettings = baseItem.networkSettings;
            modelName = baseItem.modelName;
            modelShortName = baseItem.modelShortName;
            productVariantName = baseItem.productVariantName;
            piaId = baseItem.piaId;
            accessories = baseItem.accessories;
            environment = baseItem.environment;
            recordingScenarioName = baseItem.recordingScenarioName;

            ElementId = baseItem.ElementId;
        }

        /// <summary>
        /// Newtonsoft places these after properties with a lower or default order, so the
        /// Speaker-specific values serialize last.
        /// </summary>
        [JsonProperty(Order = 100)]
        public double installationHeight { get; set; }

        [JsonProperty(Order = 101)]
        public List<string> zones { get; set; } = new List<string>();
    }

    public class Storage
    {
        public double retentionTime { get; set; }
    }

    public class SystemController : SettingsItem
    {
        /// <summary>
        /// Copies the same fields as Speaker, with the same early return on null, but adds no
        /// members of its own.
        /// </summary>
        public SystemController(SettingsItem baseItem)
        {
            if (baseItem == null)
                return;

            id = baseItem.id;
            linkedId = baseItem.linkedId;
            revision = baseItem.revision;
            description = baseItem.description;
            name = baseItem.name;
            notes = baseItem.notes;
            quantity = baseItem.quantity;
            networkSettings = baseItem.networkSettings;
            modelName = baseItem.modelName;
            modelShortName = baseItem.modelShortName;
            productVariantName = baseItem.productVariantName;
            piaId = baseItem.piaId;
            accessories = baseItem.accessories;
            environment = baseItem.environment;
            recordingScenarioName = baseItem.recordingScenarioName;

            ElementId = baseItem.ElementId;
        }
    }

    /// <summary>
    /// Holds one array of Day entries per weekday.
    /// </summary>
    public class Timedata
    {
        public Day[] monday { get; set; }
        public Day[] tuesday { get; set; }
        public Day[] wednesday { get; set; }
        public Day[] thursday { get; set; }
        public Day[] friday { get; set; }
        public Day[] saturday { get; set; }
        public Day[] sunday { get; set; }
    }

    public class Zipstream
    {
        public double gopDefault { get; set; }
        public double gopMax { get; set; }
        public string gopMode { get; set; }
        public string fpsMode { get; set; }
        public double zipStrength { get; set; }
        public string profile { get; set; }
        public bool useProjectSetting { get; set; }
        public double minDynamicFps { get; set; }
    }

    public class Zone
    {
        public string id { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
    }

    #endregion
}
