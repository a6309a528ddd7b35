using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// All members are nullable, so each key is sent only when set; an empty filter serializes as
    /// an empty object.
    /// </summary>
    public class MainUnitFilter
    {
        /// <summary>
        /// Gets or Sets Channels
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public long? Channels { get; set; }

        /// <summary>
        /// Gets or Sets TwoWayAudio
        /// </summary>
        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool? TwoWayAudio { get; set; }

        /// <summary>
        /// Gets or Sets WdrTechnology
        /// </summary>
        [JsonProperty("WDRTechnology", NullValueHandling = NullValueHandling.Ignore)]
        public bool? WdrTechnology { get; set; }

        /// <summary>
        /// Gets or Sets RuggedizedEn50155
        /// </summary>
        [JsonProperty("ruggedizedEN50155", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RuggedizedEn50155 { get; set; }

        /// <summary>
        /// Gets or Sets AlarmInputsOutputs
        /// </summary>
        [JsonProperty("alarmInputsOutputs", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AlarmInputsOutputs { get; set; }

        /// <summary>
        /// Gets or Sets IsChannelsActive
        /// </summary>
        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsChannelsActive { get; set; }
    }
}
