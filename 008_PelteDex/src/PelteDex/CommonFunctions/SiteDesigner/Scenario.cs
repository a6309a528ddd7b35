/*
 * Describes a scenario by id, with numeric scene-detail and night-lighting values and the light
 * start and end kept as raw strings; unset fields stay null and are omitted on write.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class Scenario
{
    [JsonProperty("scenarioId", NullValueHandling = NullValueHandling.Ignore)]
    public string ScenarioId { get; set; }

    [JsonProperty("sceneDetails", NullValueHandling = NullValueHandling.Ignore)]
    public long? SceneDetails { get; set; }

    [JsonProperty("nightLighting", NullValueHandling = NullValueHandling.Ignore)]
    public long? NightLighting { get; set; }

    [JsonProperty("lightStart", NullValueHandling = NullValueHandling.Ignore)]
    public string LightStart { get; set; }

    [JsonProperty("lightEnd", NullValueHandling = NullValueHandling.Ignore)]
    public string LightEnd { get; set; }
}
