/*
 * Holds one scenario's id and its scene and night-lighting values, all optional and dropped from
 * the JSON when null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Scenario
    {
        /// <summary>
        /// Scene General Details
        /// </summary>
        [JsonProperty("scenarioId", NullValueHandling = NullValueHandling.Ignore)]
        public string ScenarioId { get; set; }

        /// <summary>
        /// Nullable longs keep a missing key as null rather than 0, which means it is also left out
        /// on output.
        /// </summary>
        [JsonProperty("sceneDetails", NullValueHandling = NullValueHandling.Ignore)]
        public long? SceneDetails { get; set; }

        /// <summary>
        /// Scene Lighting Details
        /// </summary>
        [JsonProperty("nightLighting", NullValueHandling = NullValueHandling.Ignore)]
        public long? NightLighting { get; set; }

        /// <summary>
        /// LightStart and LightEnd are kept as raw strings and are not parsed here.
        /// </summary>
        [JsonProperty("lightStart", NullValueHandling = NullValueHandling.Ignore)]
        public string LightStart { get; set; }

        [JsonProperty("lightEnd", NullValueHandling = NullValueHandling.Ignore)]
        public string LightEnd { get; set; }
    }
}
