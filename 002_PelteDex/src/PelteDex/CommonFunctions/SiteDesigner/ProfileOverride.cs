using Newtonsoft.Json;
namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// API documentation for external products < Project < Profile override
    /// </summary>
    public class ProfileOverride
    {
        /// <summary>
        /// Gets or sets the Scenario message property.
        /// </summary>
        [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Scenario { get; set; }

        /// <summary>
        /// Gets or sets the TriggeredRecording message property.
        /// </summary>
        [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices TriggeredRecording { get; set; }

        /// <summary>
        /// Gets or sets the ContinuousRecording message property.
        /// </summary>
        [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices ContinuousRecording { get; set; }

        /// <summary>
        /// Gets or sets the LiveView message property.
        /// </summary>
        [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices LiveView { get; set; }

        /// <summary>
        /// Gets or sets the Storage message property.
        /// </summary>
        [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Storage { get; set; }

        /// <summary>
        /// Gets or sets the Audio message property.
        /// </summary>
        [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Audio { get; set; }

        /// <summary>
        /// Gets or sets the Zipstream message property.
        /// </summary>
        [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Zipstream { get; set; }
    }
}
