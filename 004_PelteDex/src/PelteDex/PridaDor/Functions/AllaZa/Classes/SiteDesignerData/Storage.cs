/*
 * Holds an optional retention time, left out of the JSON when null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Storage
    {
        [JsonProperty("retentionTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? RetentionTime { get; set; }
    }
}
