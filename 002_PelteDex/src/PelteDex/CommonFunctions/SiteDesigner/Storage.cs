/*
 * Holds a storage retention time for JSON, omitted while it is null.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Storage
    {
        [JsonProperty("retentionTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? RetentionTime { get; set; } = null;
    }
}
