/*
 * Holds one scenario as plain JSON fields; any field left null is omitted when written.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;




public class Scenario
{
    [global::Newtonsoft.Json.JsonProperty("scenarioId", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public string ScenarioId { get; set; }
    [global::Newtonsoft.Json.JsonProperty("sceneDetails", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public long? SceneDetails { get; set; }
    [global::Newtonsoft.Json.JsonProperty("nightLighting", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public long? NightLighting { get; set; }
    /// <summary>
    /// LightStart and LightEnd are kept as strings, not parsed into time values, so whatever format
    /// the JSON holds is passed through unchanged.
    /// </summary>
    [global::Newtonsoft.Json.JsonProperty("lightStart", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public string LightStart { get; set; }
    [global::Newtonsoft.Json.JsonProperty("lightEnd", NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
    public string LightEnd { get; set; }
}
