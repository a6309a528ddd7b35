/*
 * Describes a speaker's settings for JSON: a filter of placement and installation criteria, an
 * associated profile name and an optional profile override. SpeakerFilter holds those criteria.
 * Null members are omitted from the output.
 */
using Newtonsoft.Json;
using System;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Speaker
    {
        /// <summary>
        /// Filter starts as an empty SpeakerFilter, so "filter" is always written as an object
        /// unless set to null.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public SpeakerFilter Filter { get; set; } = new SpeakerFilter();


        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile { get; set; } = null;


        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride { get; set; } = null;
    }

    public class SpeakerFilter
    {
        /// <summary>
        /// The value is a non-nullable bool, so the null-ignore rule never applies. It is always
        /// written and is false by default.
        /// </summary>
        [JsonProperty("isPlacementActive",NullValueHandling = NullValueHandling.Ignore)]
        public Boolean isPlacementActive { get; set; } = false;


        [JsonProperty("placement",NullValueHandling = NullValueHandling.Ignore)]
        public String Placement { get; set; } = null;


        [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Outdoor { get; set; } = null;


        [JsonProperty("basicSolution", NullValueHandling = NullValueHandling.Ignore)]
        public bool? BasicSolution { get; set; } = null;


        [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? InstallationHeight { get; set; } = null;


        /// <summary>
        /// Like the other nullable filter fields, this is omitted until set.
        /// </summary>
        [JsonProperty("isFilterChanged", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFilterChanged { get; set; } = null;
    }
}
