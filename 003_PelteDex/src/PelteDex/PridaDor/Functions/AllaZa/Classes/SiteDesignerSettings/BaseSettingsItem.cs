/*
 * Holds the fields shared by site designer items and fixes where each one sits in the Newtonsoft
 * JSON output through Order values, which are written in ascending order.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class BaseSettingsItem
    {
        /// <summary>
        /// The even steps leave gaps between orders, and Camera uses one by putting lenses at 21,
        /// between modelShortName and productVariantName.
        /// </summary>
        [JsonProperty(Order = 0)]
        public string id { get; set; }
        [JsonProperty(Order = 2)]
        public string revision { get; set; }
        [JsonProperty(Order = 4)]
        public string description { get; set; }
        [JsonProperty(Order = 6)]
        public string name { get; set; }
        [JsonProperty(Order = 8)]
        public string notes { get; set; }
        [JsonProperty(Order = 10)]
        public int quantity { get; set; }
        /// <summary>
        /// Starts as an empty list, so an item built without data has no null accessories; the copy
        /// constructors later replace it with the source item's list.
        /// </summary>
        [JsonProperty(Order = 12)]
        public List<Accessory> accessories { get; set; } = new List<Accessory>();
        [JsonProperty(Order = 14)]
        public string linkedId { get; set; }
        /// <summary>
        /// Neither written to nor read from JSON, and none of the copy constructors in these files
        /// carry it or ItemType over.
        /// </summary>
        [JsonIgnore]
        public string ParentLinkId { get; set; }
        [JsonIgnore]
        public string ItemType { get; set; }
        [JsonProperty(Order = 16)]
        public MountingEnvironment environment { get; set; }
        [JsonProperty(Order = 18)]
        public string modelName { get; set; }
        [JsonProperty(Order = 20)]
        public string modelShortName { get; set; }
        [JsonProperty(Order = 22)]
        public string productVariantName { get; set; }
        [JsonProperty(Order = 24)]
        public long? piaId { get; set; }
        [JsonProperty(Order = 25)]
        public string recordingScenarioName { get; set; }
        [JsonProperty(Order = 26)]
        public long? ElementId { get; set; }
    }
}
