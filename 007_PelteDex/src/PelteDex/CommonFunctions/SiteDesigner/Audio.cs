/*
 * JSON data object with two optional audio flags for live view and recording; each flag is left
 * out of the JSON while null, so unset stays distinct from false.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Audio
    {
        private bool? _liveViewEnabled;
        private bool? _recordingEnabled;

        [JsonProperty("liveViewEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? LiveViewEnabled { get => _liveViewEnabled; set => _liveViewEnabled = value; }

        [JsonProperty("recordingEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RecordingEnabled { get => _recordingEnabled; set => _recordingEnabled = value; }
    }
}
