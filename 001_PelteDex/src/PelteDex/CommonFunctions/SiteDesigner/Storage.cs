/*
 * Holds a storage retention time; the key is omitted while no value is set.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Storage
    {
        [JsonProperty("retentionTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? RetentionTime { get; set; }
    }
}
