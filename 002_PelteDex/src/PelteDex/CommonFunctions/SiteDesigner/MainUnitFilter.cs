using Newtonsoft.Json;
namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// API documentation for external products < Custom items < Main Unit Filter
    /// </summary>
    public class MainUnitFilter
    {
        /// <summary>
        /// Gets or sets the Channels message property.
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public long? Channels { get; set; } 

        /// <summary>
        /// Gets or sets the TwoWayAudio message property.
        /// </summary>
        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool? TwoWayAudio { get; set; } 

        /// <summary>
        /// Gets or sets the WDRTechnology message property.
        /// </summary>
        [JsonProperty("WDRTechnology", NullValueHandling = NullValueHandling.Ignore)]
        public bool? WdrTechnology { get; set; } 

        /// <summary>
        /// Gets or sets the RuggedizedEN50155 message property.
        /// </summary>
        [JsonProperty("ruggedizedEN50155", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RuggedizedEn50155 { get; set; } 

        /// <summary>
        /// Gets or sets the AlarmInputsOutputs message property.
        /// </summary>
        [JsonProperty("alarmInputsOutputs", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AlarmInputsOutputs { get; set; } 

        /// <summary>
        /// Gets or sets the IsChannelsActive message property.
        /// </summary>
        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsChannelsActive { get; set; } 
    }
}
