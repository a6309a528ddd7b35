/*
 * Wraps a SettingsItem so a bound view can show its fields, mostly as read-only pass-through
 * properties; only ElementId writes back to the wrapped item. The wrapper subscribes to the
 * attached ProductNew and, when that product's ImageInternal changes, raises PhotoVersion and
 * ProductNew so bound photo cells refresh. Speaker and SystemController build a subtype instance
 * by copying a base SettingsItem's members. The remaining classes are plain data holders for
 * storage, weekday schedules, zipstream and zone values.
 */
using Axis.Mar;
using TelnoBex.Classes;
using DevExpress.XtraTreeList.DragDrop;
using log4net.Repository.Hierarchy;
using SharedAPI.Projects.Axis.Classes.AmisData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using System.Text;
using PelteDex.PridaDor.Functions.AllaZa.Forms;


namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class SiteDesignerSettingsItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        
        void OnPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// SettingsItem must be non-null, since almost every property dereferences it; ProductNew
        /// is assigned through its setter, which subscribes to the product and raises a change
        /// event.
        /// </summary>
        public SiteDesignerSettingsItem(SettingsItem item, ProductNew productNew) 
        { 
            SettingsItem = item;
            ProductNew = productNew;
        }

        [Browsable(false)]
        public SettingsItem SettingsItem { get; set; }
        
        
        /// <summary>
        /// A plain auto-property, so changing it raises no PropertyChanged.
        /// </summary>
        public Boolean Selected { get; set; } = false;

        [Browsable(false)]
        public List<Networksetting> NetworkSettings { get => SettingsItem.networkSettings; }

        [Browsable(false)]
        public String Id => SettingsItem.id;
        /// <summary>
        /// Writes go straight into the wrapped item; IsUnplaced and PlacingStatus read this same
        /// value.
        /// </summary>
        public Nullable<long> ElementId { get => SettingsItem.ElementId; set => SettingsItem.ElementId = value; }

        [Browsable(false)]
        public String Revision => SettingsItem.revision;
        public String Name => SettingsItem.GetCameraName();
        public String Number => SettingsItem.GetCameraNumber();
        public String Description => SettingsItem.description;
        public String Notes => SettingsItem.notes;
        [Browsable(false)]
        public int Quantity => SettingsItem.quantity;
        public List<Accessory>? Accessories => SettingsItem.accessories;
        [Browsable(false)]
        public String? LinkedId => SettingsItem.linkedId;
        public MountingEnvironment? Environment => SettingsItem.environment;
        public String? ModelName => SettingsItem.modelName;
        public String ModelShortName => SettingsItem.modelShortName;
        public String ProductVariantName => SettingsItem.productVariantName;
        public Nullable<long> PiaId => SettingsItem.piaId;
        public String RecordingScenarioName => SettingsItem.recordingScenarioName;

        /// <summary>
        /// Falls back to "-" when the scenario name is null or empty.
        /// </summary>
        public String RecordingScenario => !String.IsNullOrEmpty(RecordingScenarioName) ? RecordingScenarioName : "-";


        /// <summary>
        /// Only the environment name contributes at present, formatted and joined with "; "; with
        /// no environment or an empty name the result is an empty string.
        /// </summary>
        public String DetailInfo
        {
            get
            {
                var infoParts = new List<String>();
              
                if (Environment != null && !String.IsNullOrEmpty(Environment.name))
                    infoParts.Add(FormatEnvName(Environment.name));
              
                return String.Join("; ", infoParts);
            }
        }


        /// <summary>
        /// Turns an identifier-like name into space-separated title case, e.g. "indoor_wall" splits
        /// to ["indoor","wall"] and becomes "Indoor Wall"; null or whitespace input gives an empty
        /// string.
        /// </summary>
        private String FormatEnvName(String input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return string.Empty;

            var s = new System.Text.StringBuilder();

            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];

                // A space is inserted only where a lowercase letter is followed by an uppercase
                // one, so runs of capitals stay together: "useIPCam" becomes "use IPCam" and
                // finally "Use Ipcam".
                if (char.IsUpper(c) && i > 0
                    && char.IsLower(input[i - 1])
                    && input[i - 1] != ' ' && input[i - 1] != '_' && input[i - 1] != '-')
                {
                    s.Append(' ');
                }
                s.Append(c);
            }

            // Spaces, underscores and hyphens all act as separators, and RemoveEmptyEntries drops
            // the empty pieces left by doubled or leading separators.
            var parts = s.ToString().Split(new[] { ' ', '_', '-' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length == 0)
                return string.Empty;

            var result = new System.Text.StringBuilder();

            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                    result.Append(' ');

                var part = parts[i];
                if (part.Length > 0)
                {
                    // Invariant casing keeps the result the same under any current culture.
                    result.Append(char.ToUpperInvariant(part[0]));
                    if (part.Length > 1)
                        result.Append(part.Substring(1).ToLowerInvariant());
                }
            }

            return result.ToString();

        }


        ProductNew? _ProductNew;

        public ProductNew ProductNew
        {
            get { return _ProductNew; }
            // The old product is unsubscribed before the new one is attached, so its events no
            // longer reach this wrapper; reassigning the same instance still leaves exactly one
            // handler.
            set
            {
                if (_ProductNew != null)
                    _ProductNew.PropertyChanged -= ProductNew_PropertyChanged;

                _ProductNew = value;

                if (_ProductNew != null)
                    _ProductNew.PropertyChanged += ProductNew_PropertyChanged;

                OnPropertyChanged("ProductNew");
            }
        }

        /// <summary>
        /// A counter that rises on every photo change, giving bindings a changing value even when
        /// the Image reference itself is unchanged.
        /// </summary>
        int _PhotoVersion;
        public int PhotoVersion
        {
            get => _PhotoVersion;
            private set { _PhotoVersion = value; OnPropertyChanged("PhotoVersion"); }
        }

        /// <summary>
        /// Raises both PhotoVersion and ProductNew, so bindings on either property refresh; Photo
        /// gets no event of its own.
        /// </summary>
        public void RaisePhotoChanged()
        {
            PhotoVersion++;
            OnPropertyChanged("ProductNew");
        }

        private void ProductNew_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only ImageInternal changes are forwarded; all other product property changes are
            // ignored.
            if (e.PropertyName == "ImageInternal")
                RaisePhotoChanged();
        }


        public Image Photo => ProductNew?.ImageInternal;


        /// <summary>
        /// An item counts as placed exactly when ElementId has a value.
        /// </summary>
        public bool IsUnplaced => !SettingsItem.ElementId.HasValue;
        public PlacementStatus PlacingStatus => IsUnplaced ? PlacementStatus.NotPlaced : PlacementStatus.Placed;


        /// <summary>
        /// These start as Unknown and false; changing them raises no PropertyChanged.
        /// </summary>
        public ModelAvailability ModelAvailability { get; set; } = ModelAvailability.Unknown;
        public bool HasUnavailableLens { get; set; } = false;
        /// <summary>
        /// Case-sensitive ordinal prefix test; a null linkedId yields false through the "== true"
        /// comparison.
        /// </summary>
        public bool IsRevitOrigin => SettingsItem.linkedId?.StartsWith("rvt-", StringComparison.Ordinal) == true;

        /// <summary>
        /// The text appears only when a product is attached but has no image; with no product the
        /// tooltip is empty.
        /// </summary>
        public string PhotoTooltip => Photo == null && ProductNew != null ? "No photo available" : string.Empty;
    }


    public class Speaker : SettingsItem
    {
        /// <summary>
        /// Copies each shared member from the base item by assignment, so reference-type members
        /// such as the networkSettings and accessories lists are shared with it, not duplicated; a
        /// null base leaves every member at its default. installationHeight and zones are never
        /// copied.
        /// </summary>
        public Speaker(SettingsItem baseItem) : base()
        {
            if (baseItem == null) return;

            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings;
            this.modelName = baseItem.modelName;
            this.modelShortName = baseItem.modelShortName;
            this.productVariantName = baseItem.productVariantName;
            this.piaId = baseItem.piaId;
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
            this.ElementId = baseItem.ElementId;
        }

        /// <summary>
        /// The high Order values place these members after any base members with lower Order in
        /// serialized JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(Order = 100)]
        public double installationHeight { get; set; }
        [Newtonsoft.Json.JsonProperty(Order = 101)]
        public List<string> zones { get; set; } = new List<string>();
    }

    /// <summary>
    /// Holds a single retention time value.
    /// </summary>
    public class Storage
    {
        public double retentionTime { get; set; }
    }

    public class SystemController : SettingsItem
    {
        /// <summary>
        /// Performs the same member-by-member copy as Speaker, including the null-base early
        /// return, and adds no members of its own.
        /// </summary>
        public SystemController(SettingsItem baseItem) : base()
        {
            if (baseItem == null) return;

            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings;
            this.modelName = baseItem.modelName;
            this.modelShortName = baseItem.modelShortName;
            this.productVariantName = baseItem.productVariantName;
            this.piaId = baseItem.piaId;
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
            this.ElementId = baseItem.ElementId;
        }
    }

    /// <summary>
    /// Holds one array per weekday; each stays null until it is set.
    /// </summary>
    public class Timedata
    {
        public Monday[] monday { get; set; }
        public Tuesday[] tuesday { get; set; }
        public Wednesday[] wednesday { get; set; }
        public Thursday[] thursday { get; set; }
        public Friday[] friday { get; set; }
        public Saturday[] saturday { get; set; }
        public Sunday[] sunday { get; set; }
    }

    /// <summary>
    /// A plain bag of zipstream values with no logic of its own.
    /// </summary>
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

    /// <summary>
    /// Identifies a zone by id, revision and display name.
    /// </summary>
    public class Zone
    {
        public string id { get; set; }
        public string revision { get; set; }
        public string name { get; set; }
    }
}
