/*
 * JSON model holding two optional audio switches for live view and recording.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Audio
    {
        /// <summary>
        /// Null means unset and the key is left out of output, which differs from an explicit
        /// false.
        /// </summary>
        [JsonProperty("liveViewEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? LiveViewEnabled {get;set;}

        [JsonProperty("recordingEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RecordingEnabled {get;set;}
    }
}
