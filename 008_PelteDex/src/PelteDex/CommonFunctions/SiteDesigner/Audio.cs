/*
 * JSON model of two optional audio switches. A null flag is left out when written and means unset.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Audio
    {
        [JsonProperty("liveViewEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? LiveViewEnabled { get; set; }

        [JsonProperty("recordingEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RecordingEnabled { get; set; }
    }
}
