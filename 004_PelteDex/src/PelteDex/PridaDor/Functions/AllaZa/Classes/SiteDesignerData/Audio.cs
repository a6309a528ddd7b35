/*
 * Carries two optional audio switches; a null flag is omitted when serialized, so leaving it unset
 * is not the same as setting false.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
public class Audio
{
    [Newtonsoft.Json.JsonProperty("liveViewEnabled", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? LiveViewEnabled { get; set; }

    [Newtonsoft.Json.JsonProperty("recordingEnabled", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? RecordingEnabled { get; set; }
}
