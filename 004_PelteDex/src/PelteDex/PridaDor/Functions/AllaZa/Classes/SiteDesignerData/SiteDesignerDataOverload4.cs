/*
 * Describes a speaker: a profile name, an optional override, and a filter of placement and
 * installation settings. Speaker creates its filter up front, so the "filter" object is written
 * even if nothing was set.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Speaker
    {
        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile { get; set; }

        /// <summary>
        /// ProfileOverride starts null and is omitted until assigned.
        /// </summary>
        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride { get; set; }

        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public SpeakerFilter Filter { get; set; } = new SpeakerFilter();
    }

    public class SpeakerFilter
    {
        /// <summary>
        /// A plain bool is never null, so the Ignore setting has no effect here. The key is always
        /// written, and it reads as false when absent.
        /// </summary>
        [JsonProperty("isPlacementActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool isPlacementActive { get; set; } = false;

        [JsonProperty("placement", NullValueHandling = NullValueHandling.Ignore)]
        public string Placement { get; set; }

        /// <summary>
        /// The nullable values separate "not set" from false or 0, and they are dropped from the
        /// JSON while null.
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
}
