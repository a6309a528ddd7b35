/*
 * Holds one scenario entry for the JSON: an id, two nullable numeric settings and two string light
 * times. Each starts as null and its key is omitted while null.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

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
        /// LightStart and LightEnd are kept as raw strings and are not parsed here.
        /// </summary>
        [JsonProperty("lightStart", NullValueHandling = NullValueHandling.Ignore)]
        public string LightStart { get; set; } = null;

        [JsonProperty("lightEnd", NullValueHandling = NullValueHandling.Ignore)]
        public string LightEnd { get; set; } = null;
    }
}
