/*
 * Maps an encoder and its filter settings to and from JSON with Newtonsoft. Encoder creates its
 * own EncoderFilter, so a JSON object without "filter" still yields a filter holding the defaults
 * below. Each EncoderFilter value is a non-nullable bool or int, so all four are written whenever
 * the filter is serialized.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Encoder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EncoderFilter filter = new EncoderFilter();

        /// <summary>
        /// A null read from JSON is skipped, so the default filter stays. A null assigned in code
        /// instead drops "filter" from the output.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public EncoderFilter Filter { get => filter; set => filter = value; }
    }

    public class EncoderFilter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool blade = false;

        /// <summary>
        /// Defaults to one channel. A JSON null leaves this 1 in place rather than failing, because
        /// null values are ignored on read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int channels = 1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool twoWayAudio = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isChannelsActive = false;

        [JsonProperty("blade", NullValueHandling = NullValueHandling.Ignore)]
        public bool Blade { get => blade; set => blade = value; }

        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public int Channels { get => channels; set => channels = value; }

        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool TwoWayAudio { get => twoWayAudio; set => twoWayAudio = value; }

        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsChannelsActive { get => isChannelsActive; set => isChannelsActive = value; }
    }
}
