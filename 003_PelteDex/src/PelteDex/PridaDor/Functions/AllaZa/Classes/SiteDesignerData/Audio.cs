/*
 * Holds two nullable JSON flags for audio live view and recording, where null means unset and is
 * skipped when serializing.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Audio
    {
        [JsonProperty("liveViewEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? LiveViewEnabled { get; set; }

        [JsonProperty("recordingEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RecordingEnabled { get; set; }
    }
}
