/*
 * Wraps a single optional retention time, which is left out of JSON while null.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class Storage
{
    [global::Newtonsoft.Json.JsonProperty("retentionTime", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public long? RetentionTime { get; set; }
}
