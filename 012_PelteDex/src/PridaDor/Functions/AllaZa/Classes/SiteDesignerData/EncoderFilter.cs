/*
 * Holds encoder filter flags and a channel count for JSON, with channels starting at 1 and each
 * flag at false. All four properties are non-nullable, so every one is always written. The
 * null-skipping setting only matters when reading, where a JSON null leaves the default in place.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class EncoderFilter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _blade;
        /// <summary>
        /// Unlike the nullable long count in MainUnitFilter, this count is an int that cannot be
        /// left unset.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _channels = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _twoWayAudio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isChannelsActive;

        public EncoderFilter()
        {
        }

        [JsonProperty("blade", NullValueHandling = NullValueHandling.Ignore)]
        public bool Blade
        {
            get => _blade;
            set => _blade = value;
        }

        /// <summary>
        /// For example, parsing {"blade":true} gives Blade true, Channels 1, TwoWayAudio false and
        /// IsChannelsActive false.
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public int Channels
        {
            get => _channels;
            set => _channels = value;
        }

        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool TwoWayAudio
        {
            get => _twoWayAudio;
            set => _twoWayAudio = value;
        }

        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsChannelsActive
        {
            get => _isChannelsActive;
            set => _isChannelsActive = value;
        }
    }
}
