/*
 * Child is a JSON data shape that Newtonsoft.Json reads and writes. Each property maps to a fixed
 * key, and every property ignores null values. A null property is left out of the output, and a
 * JSON null does not overwrite the current value on read. Order values set the key sequence on
 * write. Properties without an Order are sorted ahead of those with one, so unordered keys such as
 * description come first, then type, entityVersion, path and the rest, with _id last. Some nested
 * objects share types; for example, three recording settings all use ContinuousRecording.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#nullable enable
#pragma warning disable CS8618
#pragma warning disable CS8601

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

public class Child
{
    /// <summary>
    /// Order 4 places creationDate after path (3) and before updatedDate (5). The Order numbers
    /// used here (1 to 14 and 20) are all distinct, so the sequence of the ordered keys is fixed.
    /// </summary>
    [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
    public DateTimeOffset? CreationDate { get; set; }

    [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
    public long? EntityVersion { get; set; }

    [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
    public string? Type { get; set; }

    /// <summary>
    /// Path starts as an empty list, so a Child built in code, or read from JSON with no path key,
    /// writes "path": [] instead of omitting the key. On read, Newtonsoft fills this existing list,
    /// and a JSON null leaves it in place.
    /// </summary>
    [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
    public List<string>? Path { get; set; } = new List<string>();

    [JsonProperty("updatedDate", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
    public DateTimeOffset? UpdatedDate { get; set; }

    [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore, Order = 6)]
    public string? Name { get; set; }

    [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
    public string? Description { get; set; }

    [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
    public string? Notes { get; set; }

    [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
    public long? ProductId { get; set; }

    /// <summary>
    /// Properties is created up front, like Path, so the properties key is written even when
    /// nothing has been assigned, unless it is set to null.
    /// </summary>
    [JsonProperty("properties", NullValueHandling = NullValueHandling.Ignore)]
    public Properties? Properties { get; set; } = new Properties();

    [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
    public long? Quantity { get; set; }

    /// <summary>
    /// Order 20 is the highest value in the class, so _id is always the last key written.
    /// </summary>
    [JsonProperty("_id", NullValueHandling = NullValueHandling.Ignore, Order = 20)]
    public string? Id { get; set; }

    [JsonProperty("parentId", NullValueHandling = NullValueHandling.Ignore)]
    public string? ParentId { get; set; }

    [JsonProperty("childId", NullValueHandling = NullValueHandling.Ignore)]
    public string? ChildId { get; set; }

    [JsonProperty("relationType", NullValueHandling = NullValueHandling.Ignore)]
    public string? RelationType { get; set; }

    [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore, Order = 7)]
    public Scenario? Scenario { get; set; }

    /// <summary>
    /// Triggered recording, continuous recording and live view all share the ContinuousRecording
    /// shape, so a property added to that class appears under all three keys.
    /// </summary>
    [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore, Order = 8)]
    public ContinuousRecording? TriggeredRecording { get; set; }

    [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore, Order = 9)]
    public ContinuousRecording? ContinuousRecording { get; set; }

    [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore, Order = 10)]
    public ContinuousRecording? LiveView { get; set; }

    [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore, Order = 11)]
    public Audio? Audio { get; set; }

    [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore, Order = 12)]
    public Zipstream? Zipstream { get; set; }

    [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore, Order = 13)]
    public Storage? Storage { get; set; }

    [JsonProperty("locked", NullValueHandling = NullValueHandling.Ignore, Order = 14)]
    public bool? Locked { get; set; }

    /// <summary>
    /// pricesByPartNumber and customItemPrices both use the CustomItemPrices type, so the two keys
    /// read and write the same structure.
    /// </summary>
    [JsonProperty("pricesByPartNumber", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices? PricesByPartNumber { get; set; }

    [JsonProperty("customItemPrices", NullValueHandling = NullValueHandling.Ignore)]
    public CustomItemPrices? CustomItemPrices { get; set; }

    [JsonProperty("header", NullValueHandling = NullValueHandling.Ignore)]
    public string? Header { get; set; }

    [JsonProperty("footer", NullValueHandling = NullValueHandling.Ignore)]
    public string? Footer { get; set; }

    [JsonProperty("msrpToQuoteMargin", NullValueHandling = NullValueHandling.Ignore)]
    public long? MsrpToQuoteMargin { get; set; }

    [JsonProperty("systemDefined", NullValueHandling = NullValueHandling.Ignore)]
    public bool? SystemDefined { get; set; }

    [JsonProperty("start", NullValueHandling = NullValueHandling.Ignore)]
    public string? Start { get; set; }

    [JsonProperty("end", NullValueHandling = NullValueHandling.Ignore)]
    public string? End { get; set; }

    [JsonProperty("days", NullValueHandling = NullValueHandling.Ignore)]
    public long? Days { get; set; }

    [JsonProperty("uniqueSoftwareId", NullValueHandling = NullValueHandling.Ignore)]
    public string? UniqueSoftwareId { get; set; }
}
