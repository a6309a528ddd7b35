/*
 * Holds a speaker's filter choices as optional JSON fields: placement, outdoor and basic-solution
 * flags, installation height and a changed marker. The nullable fields are dropped from output
 * while null, so "unset" and false stay distinct.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    using Newtonsoft.Json;

    public class SpeakerFilter
    {
        private string placement;
        private bool? outdoor;
        private bool? basicSolution;
        private double? installationHeight;
        /// <summary>
        /// placementActive is a plain bool, so NullValueHandling.Ignore never applies to it.
        /// isPlacementActive is therefore always written, as false by default, and the lower-case
        /// property name maps to that same key.
        /// </summary>
        private bool placementActive = false;
        private bool? filterChanged;

        [JsonProperty("isPlacementActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool isPlacementActive
        {
            get => this.placementActive;
            set => this.placementActive = value;
        }

        [JsonProperty("placement", NullValueHandling = NullValueHandling.Ignore)]
        public string Placement
        {
            get => this.placement;
            set => this.placement = value;
        }

        [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Outdoor
        {
            get => this.outdoor;
            set => this.outdoor = value;
        }

        [JsonProperty("basicSolution", NullValueHandling = NullValueHandling.Ignore)]
        public bool? BasicSolution
        {
            get => this.basicSolution;
            set => this.basicSolution = value;
        }

        /// <summary>
        /// Stored as given; no unit or range is checked here.
        /// </summary>
        [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? InstallationHeight
        {
            get => this.installationHeight;
            set => this.installationHeight = value;
        }

        [JsonProperty("isFilterChanged", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFilterChanged
        {
            get => this.filterChanged;
            set => this.filterChanged = value;
        }
    }
}
