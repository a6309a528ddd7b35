/*
 * Device settings item built from a general SettingsItem: it takes over the base item's fields and
 * adds its own list of sensor units, each also a SettingsItem.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class MainUnit : SettingsItem
{
    /// <summary>
    /// Copies the listed fields from baseItem; a null baseItem returns early, leaving those fields
    /// at their defaults, while sensorUnits is still an empty list because property initializers
    /// run before the constructor body.
    /// </summary>
    public MainUnit(SettingsItem baseItem)
    {
        if (baseItem is null) return;
        id = baseItem.id;
        linkedId = baseItem.linkedId;
        revision = baseItem.revision;
        description = baseItem.description;
        name = baseItem.name;
        notes = baseItem.notes;
        quantity = baseItem.quantity;
        networkSettings = baseItem.networkSettings;
        modelName = baseItem.modelName;
        modelShortName = baseItem.modelShortName;
        productVariantName = baseItem.productVariantName;
        piaId = baseItem.piaId;
        accessories = baseItem.accessories;
        environment = baseItem.environment;
        recordingScenarioName = baseItem.recordingScenarioName;
        ElementId = baseItem.ElementId;
    }

    /// <summary>
    /// Order 100 puts this after properties with a lower Order when serialized; starting empty lets
    /// callers add units without a null check.
    /// </summary>
    [JsonProperty(Order = 100)] public List<SettingsItem> sensorUnits { get; set; } = new();
}
