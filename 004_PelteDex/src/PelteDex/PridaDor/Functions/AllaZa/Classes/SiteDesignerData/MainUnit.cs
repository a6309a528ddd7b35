/*
 * Maps a main unit and its optional filter to JSON. Unlike Encoder, MainUnit starts with no
 * filter, and MainUnitFilter holds only nullable values. A fresh MainUnit therefore serializes to
 * an empty object, and each setting appears only once something assigns it. Null here stays
 * distinct from false or zero: a null setting is left out of the JSON entirely, while false or 0
 * is written.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class MainUnit
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MainUnitFilter filter;

        /// <summary>
        /// Stays null until it is assigned or read from JSON, so callers reading Filter.Channels or
        /// any other setting must check it first.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnitFilter Filter { get => filter; set => filter = value; }
    }

    public class MainUnitFilter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? channels;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? twoWayAudio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? wdrTechnology;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? ruggedizedEn50155;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? alarmInputsOutputs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? isChannelsActive;

        /// <summary>
        /// Typed as long? where EncoderFilter uses int, so this side accepts channel counts beyond
        /// the int range.
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public long? Channels { get => channels; set => channels = value; }

        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool? TwoWayAudio { get => twoWayAudio; set => twoWayAudio = value; }

        /// <summary>
        /// The JSON keys "WDRTechnology" and "ruggedizedEN50155" have their own capitalization, and
        /// that is what gets written out. The C# property names do not match them letter for
        /// letter.
        /// </summary>
        [JsonProperty("WDRTechnology", NullValueHandling = NullValueHandling.Ignore)]
        public bool? WdrTechnology { get => wdrTechnology; set => wdrTechnology = value; }

        [JsonProperty("ruggedizedEN50155", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RuggedizedEn50155 { get => ruggedizedEn50155; set => ruggedizedEn50155 = value; }

        [JsonProperty("alarmInputsOutputs", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AlarmInputsOutputs { get => alarmInputsOutputs; set => alarmInputsOutputs = value; }

        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsChannelsActive { get => isChannelsActive; set => isChannelsActive = value; }
    }
}
