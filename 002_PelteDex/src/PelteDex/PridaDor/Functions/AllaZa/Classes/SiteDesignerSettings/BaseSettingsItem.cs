/*
 * Holds the common fields of a settings item and sets the order in which Newtonsoft.Json writes
 * them. Members with a lower Order value are written first. Gaps are left between most Order
 * values, and other members fill them, such as Camera's lenses at Order 21.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class BaseSettingsItem
{
    public BaseSettingsItem()
    {
        // Starts accessories as an empty list, so a new item serializes an empty array instead of
        // null.
        this.accessories = new List<Accessory>();
    }

    [JsonProperty(Order = 0)]
    public string id { get; set; }

    [JsonProperty(Order = 2)]
    public string revision { get; set; }

    [JsonProperty(Order = 4)]
    public string description { get; set; }

    [JsonProperty(Order = 6)]
    public string name { get; set; }

    [JsonProperty(Order = 8)]
    public string notes { get; set; }

    [JsonProperty(Order = 10)]
    public int quantity { get; set; }

    [JsonProperty(Order = 12)]
    public List<Accessory> accessories { get; set; }

    [JsonProperty(Order = 14)]
    public string linkedId { get; set; }

    /// <summary>
    /// JsonIgnore keeps ParentLinkId and ItemType out of both written and read JSON.
    /// </summary>
    [JsonIgnore]
    public string ParentLinkId { get; set; }

    [JsonIgnore]
    public string ItemType { get; set; }

    [JsonProperty(Order = 16)]
    public MountingEnvironment environment { get; set; }

    [JsonProperty(Order = 18)]
    public string modelName { get; set; }

    [JsonProperty(Order = 20)]
    public string modelShortName { get; set; }

    [JsonProperty(Order = 22)]
    public string productVariantName { get; set; }

    [JsonProperty(Order = 24)]
    public long? piaId { get; set; }

    [JsonProperty(Order = 25)]
    public string recordingScenarioName { get; set; }

    [JsonProperty(Order = 26)]
    public long? ElementId { get; set; }
}
