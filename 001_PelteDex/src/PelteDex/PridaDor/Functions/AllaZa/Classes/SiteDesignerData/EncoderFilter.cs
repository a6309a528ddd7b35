using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using RestSharp;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Filter for placing an encoder. Its members are non-nullable, so every one is always
    /// serialized.
    /// </summary>
    public class EncoderFilter
    {
        /// <summary>
        /// The defaults below apply when a property is missing from incoming JSON or never set.
        /// </summary>
        private bool blade = false;
        /// <summary>
        /// No range check here; zero or a negative count passes through unchanged.
        /// </summary>
        private int channels = 1;
        private bool twoWayAudio = false;
        /// <summary>
        /// Unlike MainUnitFilter, these flags cannot be left unset and are sent as false.
        /// </summary>
        private bool isChannelsActive = false;

        /// <summary>
        /// Indicates that encoder is a blade product. Defaults to false.
        /// </summary>
        [JsonProperty("blade", NullValueHandling = NullValueHandling.Ignore)]
        public bool Blade { get => blade; set => this.blade = value; }
        /// <summary>
        /// Indicates number of video channels available for selecting when placing an encoder. Defaults to 1.
        /// </summary>
        [JsonProperty("channels", NullValueHandling = NullValueHandling.Ignore)]
        public int Channels { get => channels; set => this.channels = value; }
        /// <summary>
        /// Indicates support for two way audio. Defaults to false.
        /// </summary>
        [JsonProperty("twoWayAudio", NullValueHandling = NullValueHandling.Ignore)]
        public bool TwoWayAudio { get => twoWayAudio; set => this.twoWayAudio = value; }
        /// <summary>
        /// Indicates in-built state of channels. Defaults to false.
        /// </summary>
        [JsonProperty("isChannelsActive", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsChannelsActive { get => isChannelsActive; set => this.isChannelsActive = value; }
    }
}
