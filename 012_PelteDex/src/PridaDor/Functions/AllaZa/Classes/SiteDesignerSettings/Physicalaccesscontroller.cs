/*
 * Turns a SettingsItem into a Physicalaccesscontroller by copying its base properties, then adds a
 * doors list that starts empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Physicalaccesscontroller : SettingsItem
{
    private List<Door> _doors = new List<Door>();
    /// <summary>
    /// Order 100 places doors after properties at Newtonsoft's default order, so the doors are
    /// written after the controller's own fields.
    /// </summary>
    [JsonProperty(Order = 100)]
    public List<Door> doors
    {
        get { return this._doors; }
        set { this._doors = value; }
    }

    public Physicalaccesscontroller(SettingsItem baseItem)
    {
        // A null baseItem leaves the base defaults and an empty doors list; any property not
        // copied below is lost in the conversion.
        if (baseItem == null) return;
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
    }
}
