using System.Text;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// API documentation for external products < Custom items < Encoder Filter
    /// </summary>
    public class EncoderFilter
    {
        /// <summary>
        /// Gets or sets the Blade message property.
        /// </summary>
        [JsonProperty("blade", NullValueHandling = NullValueHandling.Ignore)]
        public bool Blade { get; set; } = false;

        /// <summary>
        /// Gets or sets the Channels message property.
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public int Channels { get; set; } = 1;

        /// <summary>
        /// Gets or sets the TwoWayAudio message property.
        /// </summary>
        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool TwoWayAudio { get; set; } = false;

        /// <summary>
        /// Gets or sets the IsChannelsActive message property.
        /// </summary>
        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsChannelsActive { get; set; } = false;
    }
}
