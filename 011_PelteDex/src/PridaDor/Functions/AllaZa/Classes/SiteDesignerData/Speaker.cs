/*
 * Holds a speaker's settings as a profile name, an optional ProfileOverride and a SpeakerFilter.
 * filter starts as an empty SpeakerFilter, so it is written even when untouched. associatedProfile
 * and profileOverride are omitted until assigned.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    using Newtonsoft.Json;

    public class Speaker
    {
        private string associatedProfile;
        private ProfileOverride profileOverride;
        private SpeakerFilter filter = new SpeakerFilter();

        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public SpeakerFilter Filter
        {
            get => this.filter;
            set => this.filter = value;
        }

        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile
        {
            get => this.associatedProfile;
            set => this.associatedProfile = value;
        }

        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride
        {
            get => this.profileOverride;
            set => this.profileOverride = value;
        }
    }
}
