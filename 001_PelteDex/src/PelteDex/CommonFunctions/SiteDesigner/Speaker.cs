/*
 * Holds a speaker's JSON settings. Filter starts as an empty SpeakerFilter, so it is always
 * written, while AssociatedProfile and ProfileOverride are omitted until set.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Speaker
    {
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public SpeakerFilter Filter { get; set; } = new SpeakerFilter();

        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile { get; set; } = null;

        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride { get; set; } = null;
    }
}
