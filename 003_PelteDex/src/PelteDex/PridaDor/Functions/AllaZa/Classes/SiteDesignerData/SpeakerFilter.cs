/*
 * Stores the filter choices for a speaker as JSON, leaving out null members.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class SpeakerFilter
{
    /// <summary>
    /// Unlike the other members this is a non-nullable bool, so it is always written, and it is
    /// false unless set.
    /// </summary>
    [JsonProperty("isPlacementActive", NullValueHandling = NullValueHandling.Ignore)]
    public bool isPlacementActive { get; set; } = false;

    [JsonProperty("placement", NullValueHandling = NullValueHandling.Ignore)]
    public string Placement { get; set; }

    /// <summary>
    /// The nullable flags tell unset apart from false: null is omitted from the JSON, while false
    /// is written.
    /// </summary>
    [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
    public bool? Outdoor { get; set; }

    [JsonProperty("basicSolution", NullValueHandling = NullValueHandling.Ignore)]
    public bool? BasicSolution { get; set; }

    [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
    public double? InstallationHeight { get; set; }

    [JsonProperty("isFilterChanged", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsFilterChanged { get; set; }
}
