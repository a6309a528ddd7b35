using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Written from its callers (no copy was in the repo): the "doorController" object of a
    /// device's properties. Callers only create it empty, so every key read is kept as it came and
    /// written back unchanged.
    /// </summary>
    public class DoorController
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Values { get; set; } = new Dictionary<string, JToken>();
    }
}
