/*
 * Holds the filter settings for a speaker as JSON-mapped properties. Nullable properties are
 * omitted from output while unset.
 */
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class SpeakerFilter
    {
        [JsonProperty("isPlacementActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool isPlacementActive { get; set; } = false;

        [JsonProperty("placement", NullValueHandling = NullValueHandling.Ignore)]
        public string Placement { get; set; }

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
