/*
 * Holds speaker settings: a filter that always exists because it starts as a new instance, plus an
 * optional profile name and profile override that are omitted when null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class Speaker
{
    [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
    public SpeakerFilter Filter { get; set; } = new();

    [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
    public string AssociatedProfile { get; set; }

    [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
    public ProfileOverride ProfileOverride { get; set; }
}
