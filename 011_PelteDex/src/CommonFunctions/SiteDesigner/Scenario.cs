/*
 * Holds one scenario record for JSON, with an id, two nullable numeric settings and two
 * light-timing strings. A null field is left out when the record is written.
 */
using PelteDex.CommonFunctions.Constants;
using PelteDex.CommonFunctions.Settings;
using Newtonsoft.Json;
using PelteDex.CommonFunctions.SiteDesigner.Settings;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Scenario
    {
        [JsonProperty("scenarioId", NullValueHandling = NullValueHandling.Ignore)]
        public string ScenarioId { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays null and its key is dropped from the output instead of
        /// being written as 0.
        /// </summary>
        [JsonProperty("sceneDetails", NullValueHandling = NullValueHandling.Ignore)]
        public long? SceneDetails { get; set; }

        [JsonProperty("nightLighting", NullValueHandling = NullValueHandling.Ignore)]
        public long? NightLighting { get; set; }

        [JsonProperty("lightStart", NullValueHandling = NullValueHandling.Ignore)]
        public string LightStart { get; set; }

        [JsonProperty("lightEnd", NullValueHandling = NullValueHandling.Ignore)]
        public string LightEnd { get; set; }
    }
}
