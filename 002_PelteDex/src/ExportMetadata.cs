using System.Text.Json.Serialization;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Newtonsoft.Json;
using System;

/// <summary>
/// Metadata written with an export: name, version, source document and date.
/// </summary>
internal sealed class ExportMetadata
{
    /// <summary>
    /// These attributes only affect System.Text.Json. ToJson uses Newtonsoft, which emits the
    /// property names.
    /// </summary>
    [JsonPropertyName("name")]
    public string Name { get; set; }
    [JsonPropertyName("version")]
    public string Version { get; set; }
    [JsonPropertyName("source")]
    public string Source { get; set; }
    [JsonPropertyName("date")]
    public DateTime Date { get; set; }

    // Serialize to JSON
    public string ToJson()
    {
        // Uses Newtonsoft defaults; Date is written in ISO 8601 form.
        return JsonConvert.SerializeObject(this);
    }
}
