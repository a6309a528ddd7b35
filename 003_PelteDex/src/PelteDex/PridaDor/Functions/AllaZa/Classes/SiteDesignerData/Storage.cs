/*
 * Holds a retention time, which is omitted from the JSON when null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class Storage
{
    [JsonProperty("retentionTime", NullValueHandling = NullValueHandling.Ignore)]
    public long? RetentionTime { get; set; }
}
