/*
 * Wraps an existing SettingsItem as a main unit: the constructor copies its shared properties
 * across, and a separate list holds further SettingsItem entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class MainUnit : SettingsItem
{
    /// <summary>
    /// The initializer runs before the constructor body, so this is an empty list, not null, even
    /// when baseItem is null.
    /// </summary>
    [JsonProperty(Order = 100)] public List<SettingsItem> sensorUnits { get; set; } = [];

    /// <summary>
    ///     JSON CONSTRUCTOR!
    /// </summary>
    public MainUnit(SettingsItem baseItem)
    {
        // A null baseItem hits this early return, leaving each inherited property at its default
        // instead of throwing.
        if (baseItem == null)
            return;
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
}
