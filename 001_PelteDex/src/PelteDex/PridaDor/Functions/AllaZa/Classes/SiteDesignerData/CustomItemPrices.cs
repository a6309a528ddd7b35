using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Written from its callers (no copy was in the repo): a JSON object of prices keyed by part
    /// number or item; callers only create it empty, so every key read is kept as it came and
    /// written back unchanged.
    /// </summary>
    public class CustomItemPrices
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Prices { get; set; } = new Dictionary<string, JToken>();
    }
}
