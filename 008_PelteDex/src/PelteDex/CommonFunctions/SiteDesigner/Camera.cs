/*
 * JSON model of a camera entry with a filter, a profile name and an optional override. Filter
 * starts as an empty object, so it is written even when unset.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Camera
    {
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public CameraFilter Filter { get; set; } = new CameraFilter();

        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile { get; set; }

        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride { get; set; }
    }
}
