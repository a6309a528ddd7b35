/*
 * Holds the speaker filter choices: placement, outdoor, basic solution, installation height and a
 * filter-changed flag. Each is nullable and left out of the JSON while null.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class SpeakerFilter
    {
        [JsonProperty("placement", NullValueHandling = NullValueHandling.Ignore)]
        public string Placement { get; set; }

        [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Outdoor { get; set; } = null;

        [JsonProperty("basicSolution", NullValueHandling = NullValueHandling.Ignore)]
        public bool? BasicSolution { get; set; } = null;

        [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? InstallationHeight { get; set; } = null;

        [JsonProperty("isFilterChanged", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFilterChanged { get; set; } = null;

        /// <summary>
        /// Being a plain bool, isPlacementActive is never null and is always written, false unless
        /// set.
        /// </summary>
        [JsonProperty("isPlacementActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool isPlacementActive { get; set; } = false;
    }
}
