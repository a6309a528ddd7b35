/*
 * Creates a Physicalaccesscontroller from a generic SettingsItem by copying its common fields, and
 * adds a door list of its own.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Physicalaccesscontroller : SettingsItem
{
    public Physicalaccesscontroller(SettingsItem baseItem)
    {
        // A null base returns early, but the doors list is still created by its initializer.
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
    }

    /// <summary>
    /// Starts as an empty list, so callers can add doors without a null check; the constructor
    /// copies no doors from the base.
    /// </summary>
    public List<Door> doors { get; set; } = [];
}
