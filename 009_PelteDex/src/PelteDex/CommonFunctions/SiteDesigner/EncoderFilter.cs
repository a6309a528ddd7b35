using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// Every member here is a non-nullable value type, so all four are always written and a missing
    /// JSON key keeps the initializer value: no blade, one channel, no two-way audio, channel count
    /// inactive.
    /// </summary>
    public class EncoderFilter
    {
                /// <summary>
        /// Gets or Sets Blade
        /// </summary>
        [JsonProperty("blade", NullValueHandling = NullValueHandling.Ignore)]
        public bool Blade { get; set; } = false;

        /// <summary>
        /// Gets or Sets Channels
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public int Channels { get; set; } = 1;

        /// <summary>
        /// Gets or Sets TwoWayAudio
        /// </summary>
        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool TwoWayAudio { get; set; } = false;

        /// <summary>
        /// Gets or Sets IsChannelsActive
        /// </summary>
        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsChannelsActive { get; set; } = false;
    }
}
