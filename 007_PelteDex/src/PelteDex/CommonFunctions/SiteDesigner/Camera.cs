/*
 * JSON data object linking a camera filter with an associated profile name and an optional profile
 * override, serialized through Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Camera
    {
        #region -  Fields  -

        /// <summary>
        /// Starts as an empty filter, so it is written even when never set, and a JSON null leaves
        /// this default in place.
        /// </summary>
        private CameraFilter _filter = new CameraFilter();
        private string _associatedProfile;
        private ProfileOverride _profileOverride;

        #endregion

        #region -  Properties  -

        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public CameraFilter Filter { get => _filter; set => _filter = value; }

        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile { get => _associatedProfile; set => _associatedProfile = value; }

        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride { get => _profileOverride; set => _profileOverride = value; }

        #endregion
    }
}
