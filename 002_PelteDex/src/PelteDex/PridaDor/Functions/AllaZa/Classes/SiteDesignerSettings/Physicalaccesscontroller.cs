/*
 * Converts a generic SettingsItem into a physical access controller by copying its shared
 * properties, and adds a list of doors.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Physicalaccesscontroller : SettingsItem
{
    public Physicalaccesscontroller(SettingsItem baseItem)
    {
        // On null input the copy is skipped and the defaults remain, yet doors is already an empty
        // list from its initializer.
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
    /// Order 100 writes doors after properties with a lower Order or with none set.
    /// </summary>
    [JsonProperty(Order = 100)]
    public List<Door> doors { get; set; } = new List<Door>();
}
