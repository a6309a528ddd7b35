/*
 * Carries a manifest's name, version, source and date, and converts it to and from JSON. ParseJson
 * and ToJson go through Newtonsoft.Json, which does not read the System.Text.Json JsonPropertyName
 * attributes, so those names apply only under System.Text.Json.
 */
using System;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

/// <summary>
/// Represents the plugin manifest information
/// </summary>
internal sealed class PluginManifest
{
    [JsonPropertyName("name")]
    public string Name { get; set; }
    
    [JsonPropertyName("version")]
    public string Version { get; set; }
    
    [JsonPropertyName("source")]
    public string Source { get; set; }
    
    [JsonPropertyName("date")]
    public DateTime Date { get; set; }

    public static PluginManifest ParseJson(string json)
    {
        return JsonConvert.DeserializeObject(json, typeof(PluginManifest)) as PluginManifest;
    }

    public string ToJson()
    {
        return JsonConvert.SerializeObject(this);
    }
}
