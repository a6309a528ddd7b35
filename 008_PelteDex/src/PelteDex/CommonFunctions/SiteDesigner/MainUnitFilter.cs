/*
 * Holds the optional filter flags and channel count for a main unit as a JSON object; each
 * property is nullable, so an unset filter stays null and its key is left out when written.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class MainUnitFilter
{
    [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
    public long? Channels { get; set; }

    [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
    public bool? TwoWayAudio { get; set; }

    /// <summary>
    /// The JSON key keeps this uppercase spelling, unlike the camel-case keys beside it.
    /// </summary>
    [JsonProperty("WDRTechnology", NullValueHandling = NullValueHandling.Ignore)]
    public bool? WdrTechnology { get; set; }

    [JsonProperty("ruggedizedEN50155", NullValueHandling = NullValueHandling.Ignore)]
    public bool? RuggedizedEn50155 { get; set; }

    [JsonProperty("alarmInputsOutputs", NullValueHandling = NullValueHandling.Ignore)]
    public bool? AlarmInputsOutputs { get; set; }

    [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsChannelsActive { get; set; }
}
