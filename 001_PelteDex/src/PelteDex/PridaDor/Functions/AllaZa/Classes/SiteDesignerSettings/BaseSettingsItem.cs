/*
 * Holds the fields shared by site design items as a plain Newtonsoft.Json record, with no logic of
 * its own. The Order values fix the written order of the properties: the lowest value comes first,
 * so id is written first and ElementId (26) last among these. ParentLinkId and ItemType are marked
 * JsonIgnore, so they never reach the JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class BaseSettingsItem
    {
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
        [JsonProperty(Order = 12)]
        public List<Accessory> accessories { get; set; } = new List<Accessory>();
        [JsonProperty(Order = 14)]
        public string linkedId { get; set; } = null;

        /// <summary>
        /// Ignored both ways: Newtonsoft.Json neither writes it nor fills it when reading, so it
        /// only holds state in memory.
        /// </summary>
        [JsonIgnore]
        public string ParentLinkId { get; set; } = null;

        [JsonIgnore]
        public string ItemType { get; set; } = null;
        [JsonProperty(Order = 16)]
        public MountingEnvironment environment { get; set; }
        [JsonProperty(Order = 18)]
        public string modelName { get; set; } = null;
        [JsonProperty(Order = 20)]
        public string modelShortName { get; set; } = null;
        [JsonProperty(Order = 22)]
        public string productVariantName { get; set; } = null;
        [JsonProperty(Order = 24)]
        public long? piaId { get; set; } = null;
        [JsonProperty(Order = 25)]
        public string recordingScenarioName { get; set; } = null;
        [JsonProperty(Order = 26)]
        public long? ElementId { get; set; } = null;
    }
}
