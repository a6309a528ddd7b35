/*
 * Wraps a SettingsItem as an access controller: the constructor copies its shared properties
 * across, and a door list is added.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Physicalaccesscontroller : SettingsItem
{
    /// <summary>
    /// Order 100 places doors after properties with a lower Order in Newtonsoft output; the
    /// initializer keeps the list empty, not null, even on the early return.
    /// </summary>
    [JsonProperty(Order = 100)] public List<Door> doors { get; set; } = [];

    /// <summary>
    ///     JSON CONSTRUCTOR!
    /// </summary>
    public Physicalaccesscontroller(SettingsItem baseItem)
    {
        if (baseItem == null)
            return;
        // Sixteen properties are copied; a property that SettingsItem gains stays at its default
        // here unless it is assigned as well.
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
