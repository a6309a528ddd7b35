/*
 * Builds a camera item either empty or from a generic SettingsItem, whose shared members it
 * copies. It adds a recording and a lens list. Neither constructor sets recording, so it stays
 * null until a caller assigns it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Camera : SettingsItem
{
    public Camera()
    {
        this.lenses = new List<Lens>();
    }

    public Camera(SettingsItem baseItem)
    {
        // The list is created before the null check, so lenses is non-null even when baseItem is
        // null.
        this.lenses = new List<Lens>();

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
        this.environment = baseItem.environment;
        this.recordingScenarioName = baseItem.recordingScenarioName;
        this.ElementId = baseItem.ElementId;
    }

    [JsonProperty(Order = 100)]
    public Recording recording { get; set; }

    /// <summary>
    /// Order 21 places lenses between the Order values 20 and 22 used in BaseSettingsItem, while
    /// recording at Order 100 is written after them.
    /// </summary>
    [JsonProperty(Order = 21)]
    public List<Lens> lenses { get; set; }

}
