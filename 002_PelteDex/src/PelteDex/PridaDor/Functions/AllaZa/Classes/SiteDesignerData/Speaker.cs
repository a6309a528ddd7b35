/*
 * Pairs a speaker's filter settings with a profile name and a ProfileOverride object, and only
 * Filter is created up front.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class Speaker
{
    [global::Newtonsoft.Json.JsonProperty("filter", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public SpeakerFilter Filter { get; set; } = new SpeakerFilter();
    /// <summary>
    /// AssociatedProfile and ProfileOverride stay null until set, and until then they are left out
    /// of the written JSON.
    /// </summary>
    [global::Newtonsoft.Json.JsonProperty("associatedProfile", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public string AssociatedProfile { get; set; }
    [global::Newtonsoft.Json.JsonProperty("profileOverride", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public ProfileOverride ProfileOverride { get; set; }
}
