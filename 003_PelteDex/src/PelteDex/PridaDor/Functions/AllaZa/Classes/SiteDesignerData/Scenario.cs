/*
 * Describes one scenario as read from and written to JSON; each member is optional and is left out
 * of the output when null.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class Scenario
{
    [JsonProperty("scenarioId", NullValueHandling = NullValueHandling.Ignore)]
    public string ScenarioId { get; set; }

    [JsonProperty("sceneDetails", NullValueHandling = NullValueHandling.Ignore)]
    public long? SceneDetails { get; set; }

    [JsonProperty("nightLighting", NullValueHandling = NullValueHandling.Ignore)]
    public long? NightLighting { get; set; }

    /// <summary>
    /// lightStart and lightEnd are kept as raw strings, so no time parsing or checking happens
    /// here.
    /// </summary>
    [JsonProperty("lightStart", NullValueHandling = NullValueHandling.Ignore)]
    public string LightStart { get; set; }

    [JsonProperty("lightEnd", NullValueHandling = NullValueHandling.Ignore)]
    public string LightEnd { get; set; }
}
