/*
 * Groups seven optional CustomItemPrices values, each under its own JSON key such as "scenario",
 * "liveView" or "zipstream". Each property uses NullValueHandling.Ignore, so only the keys a
 * caller assigns are serialized. When deserializing, a key missing from the JSON leaves its
 * property null. The properties are plain pass-throughs with no validation.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using RestSharp;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class ProfileOverride
    {
        /// <summary>
        /// No field has an initializer, so a new instance serializes to an empty JSON object.
        /// </summary>
        private CustomItemPrices scenario;
        private CustomItemPrices triggeredRecording;
        private CustomItemPrices continuousRecording;
        private CustomItemPrices liveView;
        private CustomItemPrices storage;
        private CustomItemPrices audio;
        private CustomItemPrices zipstream;

        /// <summary>
        /// The wire names come from these attributes, not the C# property names, so renaming a
        /// property keeps the JSON format as long as its attribute is unchanged.
        /// </summary>
        [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Scenario { get => scenario; set => this.scenario = value; }
        [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices TriggeredRecording { get => triggeredRecording; set => this.triggeredRecording = value; }
        [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices ContinuousRecording { get => continuousRecording; set => this.continuousRecording = value; }
        [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices LiveView { get => liveView; set => this.liveView = value; }
        [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Storage { get => storage; set => this.storage = value; }
        [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Audio { get => audio; set => this.audio = value; }
        [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Zipstream { get => zipstream; set => this.zipstream = value; }
    }
}
