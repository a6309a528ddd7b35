using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// Each profile kind maps to its own optional object; unset ones are null and omitted, so the
    /// JSON carries only the overrides actually given.
    /// </summary>
    public class ProfileOverride
    {
        /// <summary>
        /// Gets or Sets Scenario
        /// </summary>
        [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Scenario { get; set; }

        /// <summary>
        /// Gets or Sets TriggeredRecording
        /// </summary>
        [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices TriggeredRecording { get; set; }

        /// <summary>
        /// Gets or Sets ContinuousRecording
        /// </summary>
        [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices ContinuousRecording { get; set; }

        /// <summary>
        /// Gets or Sets LiveView
        /// </summary>
        [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices LiveView { get; set; }

        /// <summary>
        /// Gets or Sets Storage
        /// </summary>
        [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Storage { get; set; }

        /// <summary>
        /// Gets or Sets Audio
        /// </summary>
        [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Audio { get; set; }

        /// <summary>
        /// Gets or Sets Zipstream
        /// </summary>
        [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Zipstream { get; set; }
    }
}
