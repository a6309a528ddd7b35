/*
 * Groups per-category price overrides for a profile, each a CustomItemPrices object bound to the
 * JSON key named in its attribute; a category left null is omitted on write and a JSON null leaves
 * it unset, so only overridden categories appear in the output.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class ProfileOverride
{
    [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices Scenario { get; set; }

    [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices TriggeredRecording { get; set; }

    [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices ContinuousRecording { get; set; }

    [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices LiveView { get; set; }

    [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices Storage { get; set; }

    [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices Audio { get; set; }

    [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices Zipstream { get; set; }
}
