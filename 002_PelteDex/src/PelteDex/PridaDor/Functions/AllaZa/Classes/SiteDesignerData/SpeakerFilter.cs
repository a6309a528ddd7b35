/*
 * Holds the filter choices for a speaker. Every field except isPlacementActive is nullable, so the
 * fields that were never set are left out of the written JSON.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class SpeakerFilter
{
    /// <summary>
    /// isPlacementActive is a plain bool, so the null-ignore setting never applies to it: it is
    /// always written, as false unless set.
    /// </summary>
    [global::Newtonsoft.Json.JsonProperty("isPlacementActive", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool isPlacementActive { get; set; } = false;
    [global::Newtonsoft.Json.JsonProperty("placement", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public string Placement { get; set; }
    [global::Newtonsoft.Json.JsonProperty("outdoor", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? Outdoor { get; set; }
    [global::Newtonsoft.Json.JsonProperty("basicSolution", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? BasicSolution { get; set; }
    /// <summary>
    /// InstallationHeight is a nullable double, and no unit or range is checked here.
    /// </summary>
    [global::Newtonsoft.Json.JsonProperty("installationHeight", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public double? InstallationHeight { get; set; }
    [global::Newtonsoft.Json.JsonProperty("isFilterChanged", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? IsFilterChanged { get; set; }
}
