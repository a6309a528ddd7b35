using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Root of every exported product entry. JsonProperty Order values fix the key order in the
    /// written JSON, so a new property needs an Order that does not collide with or reshuffle the
    /// existing sequence.
    /// </summary>
    public class BaseSettingsItem
    {
        /// <summary>Internal unique identifier for the product.</summary>
        [JsonProperty(Order = 0)]
        public string id { get; set; }

        /// <summary>Revision number of the product.</summary>
        [JsonProperty(Order = 2)]
        public string revision { get; set; }

        /// <summary>Product description.</summary>
        [JsonProperty(Order = 4)]
        public string description { get; set; }

        /// <summary>Product name. [Camera PIA: The product's marketing name necessarily appended by product type, such as P1367-E Network Camera]</summary>
        [JsonProperty(Order = 6)]
        public string name { get; set; }

        /// <summary>Product notes. User-provided notes that describe the product in the project. Can be used to differentiate or note particular settings for this product in the project.</summary>
        [JsonProperty(Order = 8)]
        public string notes { get; set; }

        /// <summary>The quantity of these products in the context of the project.</summary>
        [JsonProperty(Order = 10)]
        public int quantity { get; set; }

        /// <summary>Any accessories needed to mount or power the product.</summary>
        [JsonProperty(Order = 12)]
        public List<Accessory> accessories { get; set; } = new List<Accessory>();

        /// <summary>
        /// Serialized after accessories; the device constructors copy it from the source item along
        /// with the other identity fields.
        /// </summary>
        [JsonProperty(Order = 14)]
        public string linkedId { get; set; }
        /// <summary>
        /// Never written to the project file, so it exists only in memory while the export runs.
        /// </summary>
        [JsonIgnore]
        public string ParentLinkId { get; set; }

        /// <summary>
        /// Excluded from JSON; the device constructors do not copy it, so it is lost when a typed
        /// device is built from a base item.
        /// </summary>
        [JsonIgnore]
        public string ItemType { get; set; }

        /// <summary>
        /// Written after linkedId because of its Order value.
        /// </summary>
        [JsonProperty(Order = 16)]
        public MountingEnvironment environment { get; set; }

        /// <summary>This parameter should be used for programmatically identifying each product. If PIA ID exists it should be used to identify the product entry it MUST be used to lookup product data from the server "This parameter should be used for programmatically identifying each product. If PIA ID exists it should be used to identify the product entry it MUST be used to lookup product data from the server [Camera]: Example: P3725-PLE; [BodyWornCamera]; P3727-PLVE; [Decoder]; D5530; [Encoder]; F9113-STKIT; [Network Speaker]: C2005; [Network Strobe Siren]: Example: F9113-STKIT; [Access Control]: P7227-E; [Audio]: C1110-E; [Cabinet]: Example: AC2000; [Display ]: Example: T1486; [Display Media]: T99A13; [I/O]: D4110; [IR Illuminator]: Q1625-LE; [Lens]: Example: Lens-F2.8-6.1% FOR P3227 4MM; [Mount]: Example: P8362-E; [Power Switch]: Example: T8751; [Network Speaker]: Example: H9710; [Storage]: S30; [Storage]: Example: Example: S30; [Radar]: Example: C1010-E; etc.</summary>
        [JsonProperty(Order = 18)]
        public string modelName { get; set; }

        /// <summary>
        /// Order 20 sits between modelName and productVariantName; Camera places lenses at 21, so
        /// this slot cannot be reused.
        /// </summary>
        [JsonProperty(Order = 20)]
        public string modelShortName { get; set; }

        [JsonProperty(Order = 22)]
        public string productVariantName { get; set; }

        /// <summary>
        /// Nullable, so a product without this id can still be exported.
        /// </summary>
        [JsonProperty(Order = 24)]
        public long? piaId { get; set; }

        /// <summary>
        /// Uses Order 25, which fills the odd gap before ElementId at 26.
        /// </summary>
        [JsonProperty(Order = 25)]
        public string recordingScenarioName { get; set; }

        /// <summary>
        /// Nullable; Door does not copy this value from its source item.
        /// </summary>
        [JsonProperty(Order = 26)]
        public long? ElementId { get; set; }


    }
}
