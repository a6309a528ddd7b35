/*
 * Holds one scenario record as five optional JSON fields, each passed straight through to its
 * backing field. The two long? fields and the three strings start null, and with
 * NullValueHandling.Ignore they are omitted from output until set. lightStart and lightEnd are
 * kept as raw strings, so nothing here parses or checks them.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    using Newtonsoft.Json;

    public class Scenario
    {
        private string scenarioId;
        /// <summary>
        /// Nullable, so a missing sceneDetails key stays distinct from a value of zero.
        /// </summary>
        private long? sceneDetails;
        private long? nightLighting;
        private string lightStart;
        private string lightEnd;

        [JsonProperty("scenarioId", NullValueHandling = NullValueHandling.Ignore)]
        public string ScenarioId
        {
            get => this.scenarioId;
            set => this.scenarioId = value;
        }

        [JsonProperty("sceneDetails", NullValueHandling = NullValueHandling.Ignore)]
        public long? SceneDetails
        {
            get => this.sceneDetails;
            set => this.sceneDetails = value;
        }

        [JsonProperty("nightLighting", NullValueHandling = NullValueHandling.Ignore)]
        public long? NightLighting
        {
            get => this.nightLighting;
            set => this.nightLighting = value;
        }

        [JsonProperty("lightStart", NullValueHandling = NullValueHandling.Ignore)]
        public string LightStart
        {
            get => this.lightStart;
            set => this.lightStart = value;
        }

        [JsonProperty("lightEnd", NullValueHandling = NullValueHandling.Ignore)]
        public string LightEnd
        {
            get => this.lightEnd;
            set => this.lightEnd = value;
        }
    }
}
