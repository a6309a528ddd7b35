/*
 * JSON model pairing a camera's filter criteria with an optional profile name and a profile
 * override object.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Camera
    {
        /// <summary>
        /// Json.NET's null handling skips a JSON null here, so the default instance stays in place.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public CameraFilter Filter {get;set;} = new CameraFilter();
        
        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile {get;set;}

        /// <summary>
        /// No default instance, so this stays null and is left out of output unless set.
        /// </summary>
        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride {get;set;}
    }
}
