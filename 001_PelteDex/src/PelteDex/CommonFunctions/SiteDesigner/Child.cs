/*
 * Describes one site designer node as a Newtonsoft.Json data object with no logic of its own: the
 * serializer reads and writes it property by property. Every property is left out of the output
 * when null. The Order values fix where the ordered members appear in the written JSON. Scenario,
 * recording, audio, zipstream, storage, properties and pricing settings are held as separate
 * nested types.
 */
#nullable disable
namespace PelteDex.CommonFunctions.SiteDesigner
{
  using Newtonsoft.Json;
  using System;
  using System.Collections.Generic;
  using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

  /// <summary>
  /// Nullable annotations are switched on only inside the class body, so every reference property
  /// here is declared nullable while the rest of the file keeps nullable checks disabled.
  /// </summary>
  public class Child
  {
    #nullable enable
    /// <summary>
    /// Json.NET sorts members by Order and treats a missing Order as -1. Members without one, such
    /// as description or parentId, are therefore written before type, the ordered ones follow from
    /// 1 to 14, and _id comes last at 20.
    /// </summary>
    [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
    public string? Type { get; set; }

    [JsonProperty("entityVersion", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
    public long? EntityVersion { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null, so a new Child writes "path": [] instead of
    /// omitting the key, and only setting it to null drops it. On read, a JSON null is skipped and
    /// the empty list stays.
    /// </summary>
    [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
    public List<string>? Path { get; set; } = new List<string>();

    [JsonProperty("creationDate", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
    public DateTimeOffset? CreationDate { get; set; }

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
    /// Also created up front, so an untouched Child still emits a default properties object; assign
    /// null to leave the key out.
    /// </summary>
    [JsonProperty("properties", NullValueHandling = NullValueHandling.Ignore)]
    public Properties? Properties { get; set; } = new Properties();

    [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
    public long? Quantity { get; set; }

    /// <summary>
    /// Order 20 places _id after every other member, including locked at 14.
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
    /// Triggered recording, continuous recording and live view share the ContinuousRecording shape,
    /// so each carries the same frame rate, compression, motion, schedule, encoding and resolution
    /// fields.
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
    #nullable disable
  }
}
#nullable restore
