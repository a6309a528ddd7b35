/*
 * Builds a door item from a generic SettingsItem by copying its shared members. It then adds two
 * door sides and a lock count, which carry the high Order values 101 to 103.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
public class Door : SettingsItem
{
    public Door(SettingsItem baseItem)
    {
        if (baseItem == null) return;

        this.id = baseItem.id;
        this.linkedId = baseItem.linkedId;
        this.revision = baseItem.revision;
        this.description = baseItem.description;
        this.name = baseItem.name;
        this.notes = baseItem.notes;
        this.quantity = baseItem.quantity;
        this.networkSettings = baseItem.networkSettings;
        this.modelName = baseItem.modelName;
        this.modelShortName = baseItem.modelShortName;
        this.productVariantName = baseItem.productVariantName;
        this.piaId = baseItem.piaId;
        this.accessories = baseItem.accessories;
        this.ElementId = baseItem.ElementId;
        this.environment = baseItem.environment;
        this.recordingScenarioName = baseItem.recordingScenarioName;
    }

    [JsonProperty(Order = 101)]
    public DoorSide sideA { get; set; }

    [JsonProperty(Order = 102)]
    public DoorSide sideB { get; set; }

    /// <summary>
    /// The initializer runs before the constructor body, so nbrOfLocks is 1 even when baseItem is
    /// null, while sideA and sideB stay null.
    /// </summary>
    [JsonProperty(Order = 103)]
    public int nbrOfLocks { get; set; } = 1;
}
