/*
 * Holds main-unit filter criteria for JSON, where every property is nullable and starts as null. A
 * null is left out when writing and ignored when reading, so each property has three states:
 * unset, or a true/false value or count. Only the criteria that were actually set appear in the
 * output, unlike EncoderFilter, which always writes all of its values.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class MainUnitFilter
    {
        /// <summary>
        /// Wider than EncoderFilter's int channel count, and with no default of 1, so an unset
        /// count is simply absent.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? _channels;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _twoWayAudio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _wdrTechnology;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _ruggedizedEn50155;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _alarmInputsOutputs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _isChannelsActive;

        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public long? Channels
        {
            get => _channels;
            set => _channels = value;
        }

        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool? TwoWayAudio
        {
            get => _twoWayAudio;
            set => _twoWayAudio = value;
        }

        /// <summary>
        /// The key is written with this exact casing. For example, setting only WdrTechnology =
        /// true serializes to {"WDRTechnology":true}.
        /// </summary>
        [JsonProperty("WDRTechnology", NullValueHandling = NullValueHandling.Ignore)]
        public bool? WdrTechnology
        {
            get => _wdrTechnology;
            set => _wdrTechnology = value;
        }

        /// <summary>
        /// The JSON key differs in casing from the property name, with "EN50155" in upper case.
        /// </summary>
        [JsonProperty("ruggedizedEN50155", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RuggedizedEn50155
        {
            get => _ruggedizedEn50155;
            set => _ruggedizedEn50155 = value;
        }

        [JsonProperty("alarmInputsOutputs", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AlarmInputsOutputs
        {
            get => _alarmInputsOutputs;
            set => _alarmInputsOutputs = value;
        }

        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsChannelsActive
        {
            get => _isChannelsActive;
            set => _isChannelsActive = value;
        }
    }
}
