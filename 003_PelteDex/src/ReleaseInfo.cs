/*
 * Carries a release's name, version, source and date and round-trips it as JSON text through
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

internal sealed class ReleaseInfo
{
    private string? _name;
    private string? _version;
    private string? _source;
    private DateTime _date;

    /// <summary>
    /// These lowercase names apply under System.Text.Json; the Newtonsoft calls below ignore this
    /// attribute and write the C# property names.
    /// </summary>
    [JsonPropertyName("name")]
    public string? Name
    {
        get => _name;
        set => _name = value;
    }

    [JsonPropertyName("version")]
    public string? Version
    {
        get => _version;
        set => _version = value;
    }

    [JsonPropertyName("source")]
    public string? Source
    {
        get => _source;
        set => _source = value;
    }

    [JsonPropertyName("date")]
    public DateTime Date
    {
        get => _date;
        set => _date = value;
    }

    // Convert from string
    public static ReleaseInfo? FromJson(string jsonString)
    {
        // Returns null when the text is the JSON literal null.
        return JsonConvert.DeserializeObject(jsonString, typeof(ReleaseInfo)) as ReleaseInfo;
    }

    // Convert to string
    public string ToJson()
    {
        return JsonConvert.SerializeObject(this);
    }
}
