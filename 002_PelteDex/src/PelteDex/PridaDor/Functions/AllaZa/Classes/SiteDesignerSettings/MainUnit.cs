/*
 * Turns a generic SettingsItem into a main unit by copying its shared properties, and adds a list
 * of sensor units beneath it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class MainUnit : SettingsItem
{
    public MainUnit(SettingsItem baseItem)
    {
        // A null baseItem leaves every copied property at its default, but sensorUnits is still an
        // empty list because its initializer runs before this body.
        if (baseItem == null)
        {
            return;
        }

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
    /// Order 100 writes this list after properties with a lower Order or with none set.
    /// </summary>
    [JsonProperty(Order = 100)]
    public List<SettingsItem> sensorUnits { get; set; } = new List<SettingsItem>();
}
