/*
 * Holds one scenario's settings for JSON: an id, two optional numeric values and a lighting start
 * and end. Any member still null is left out when written.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Scenario
    {
        [JsonProperty("scenarioId", NullValueHandling = NullValueHandling.Ignore)]
        public string ScenarioId { get; set; }

        [JsonProperty("sceneDetails", NullValueHandling = NullValueHandling.Ignore)]
        public long? SceneDetails { get; set; } = null;

        [JsonProperty("nightLighting", NullValueHandling = NullValueHandling.Ignore)]
        public long? NightLighting { get; set; } = null;

        /// <summary>
        /// LightStart and LightEnd are plain strings, so no time parsing or validation happens
        /// here.
        /// </summary>
        [JsonProperty("lightStart", NullValueHandling = NullValueHandling.Ignore)]
        public string LightStart { get; set; } = null;

        [JsonProperty("lightEnd", NullValueHandling = NullValueHandling.Ignore)]
        public string LightEnd { get; set; } = null;
    }
}
