/*
 * Access controller settings item that takes its base fields over from a general SettingsItem and
 * adds a list of the doors it controls.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Physicalaccesscontroller : SettingsItem
{
    /// <summary>
    /// Copies the listed fields from baseItem; on a null baseItem it returns early, leaving those
    /// fields at their defaults, while doors is still an empty list because initializers run before
    /// this body.
    /// </summary>
    public Physicalaccesscontroller(SettingsItem baseItem)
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
    /// Order 100 places doors after properties with a lower Order in the JSON; the empty list
    /// avoids null checks when adding.
    /// </summary>
    [JsonProperty(Order = 100)] public List<Door> doors { get; set; } = new();
}
