using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using RestSharp;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Every member is nullable, so only criteria that were set appear in the JSON; null means no
    /// constraint rather than false or zero.
    /// </summary>
    public class MainUnitFilter
    {
        /// <summary>
        /// A long here, while EncoderFilter.Channels is an int.
        /// </summary>
        private long? channels;
        private bool? twoWayAudio;
        /// <summary>
        /// The JSON names "WDRTechnology" and "ruggedizedEN50155" differ in case from the property
        /// names, so the attributes must stay when renaming.
        /// </summary>
        private bool? wdrTechnology;
        private bool? ruggedizedEn50155;
        private bool? alarmInputsOutputs;
        private bool? isChannelsActive;

        /// <summary>
        /// Indicates number of video channels.
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public long? Channels { get => channels; set => this.channels = value; }
        /// <summary>
        /// Indicates support for two way audio.
        /// </summary>
        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool? TwoWayAudio { get => twoWayAudio; set => this.twoWayAudio = value; }
        /// <summary>
        /// Indicates the variant has WDR.
        /// </summary>
        [JsonProperty("WDRTechnology", NullValueHandling = NullValueHandling.Ignore)]
        public bool? WdrTechnology { get => wdrTechnology; set => this.wdrTechnology = value; }
        /// <summary>
        /// Indicates the variant is enclosed in EN50155.
        /// </summary>
        [JsonProperty("ruggedizedEN50155", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RuggedizedEn50155 { get => ruggedizedEn50155; set => this.ruggedizedEn50155 = value; }
        /// <summary>
        /// Indicates the variant has alarm inputs/outputs.
        /// </summary>
        [JsonProperty("alarmInputsOutputs", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AlarmInputsOutputs { get => alarmInputsOutputs; set => this.alarmInputsOutputs = value; }
        /// <summary>
        /// Indicates in-built state of channels.
        /// </summary>
        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsChannelsActive { get => isChannelsActive; set => this.isChannelsActive = value; }
    }
}
