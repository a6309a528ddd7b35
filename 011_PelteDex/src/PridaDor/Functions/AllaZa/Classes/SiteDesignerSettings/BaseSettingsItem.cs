using System.Collections.Generic;

using PelteDex.Classes.RevitExtensions;

using Autodesk.Revit.DB;

using Newtonsoft.Json;

using ElementId = Autodesk.Revit.DB.ElementId;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Fields shared by every settings item. The even Order values fix the JSON key order and leave
    /// room between them for new properties.
    /// </summary>
    public class BaseSettingsItem
    {
        /// <summary>
        /// Gets or sets the value of id
        /// </summary>
        [JsonProperty(Order = 0)]
        public string? id { get; set; }

        /// <summary>
        /// Gets or sets the value of revision
        /// </summary>
        [JsonProperty(Order = 2)]
        public string? revision { get; set; }

        /// <summary>
        /// Gets or sets the value of description
        /// </summary>
        [JsonProperty(Order = 4)]
        public string? description { get; set; }

        /// <summary>
        /// Gets or sets the value of name
        /// </summary>
        [JsonProperty(Order = 6)]
        public string? name { get; set; }

        /// <summary>
        /// Gets or sets the value of notes
        /// </summary>
        [JsonProperty(Order = 8)]
        public string? notes { get; set; }

        /// <summary>
        /// Gets or sets the value of quantity
        /// </summary>
        [JsonProperty(Order = 10)]
        public int quantity { get; set; }

        /// <summary>
        /// Gets or sets the value of accessories
        /// </summary>
        [JsonProperty(Order = 12)]
        public List<Accessory>? accessories { get; set; } = new List<Accessory>();

        /// <summary>
        /// Gets or sets the value of linkedId
        /// </summary>
        [JsonProperty(Order = 14)]
        public string? linkedId { get; set; }

        /// <summary>
        /// Gets or sets the value of environment
        /// </summary>
        [JsonProperty(Order = 16)]
        public MountingEnvironment environment { get; set; }

        /// <summary>
        /// Gets or sets the value of modelName
        /// </summary>
        [JsonProperty(Order = 18)]
        public string? modelName { get; set; }

        /// <summary>
        /// Gets or sets the value of modelShortName
        /// </summary>
        [JsonProperty(Order = 20)]
        public string? modelShortName { get; set; }

        /// <summary>
        /// Gets or sets the value of productVariantName
        /// </summary>
        [JsonProperty(Order = 22)]
        public string? productVariantName { get; set; }

        /// <summary>
        /// Gets or sets the value of piaId
        /// </summary>
        [JsonProperty(Order = 24)]
        public long? piaId { get; set; }

        /// <summary>
        /// Gets or sets the value of ElementId
        /// </summary>
        [JsonProperty(Order = 25)]
        public long? ElementId { get; set; }
    }
}
