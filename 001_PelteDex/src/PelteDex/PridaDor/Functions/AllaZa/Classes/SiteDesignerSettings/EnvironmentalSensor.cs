using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Written from its callers (no copy was in the repo): an environmental sensor placed on an
    /// installation point; no code reads its fields, so every key read is kept as it came and
    /// written back unchanged.
    /// </summary>
    public class EnvironmentalSensor
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();
    }
}
