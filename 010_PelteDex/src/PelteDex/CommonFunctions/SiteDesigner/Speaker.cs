/*
 * Describes one speaker entry: a filter, the name of an associated profile and an optional profile
 * override, each mapped to a camel-case JSON key.
 */
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Speaker
    {
        /// <summary>
        /// Starts as a new SpeakerFilter, so it is non-null on a fresh instance and is written
        /// unless set to null.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public SpeakerFilter Filter { get; set; } = new SpeakerFilter();

        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile { get; set; }

        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride {get; set;}
    }
}
