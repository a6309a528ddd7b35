/*
 * Describes an access controller device that adds a doors list to SettingsItem. The constructor
 * copies the twelve shared fields from a generic item.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Physicalaccesscontroller : SettingsItem
    {
        public List<Door> doors { get; set; } = new List<Door>();

        public Physicalaccesscontroller(SettingsItem baseItem)
        {
            // A null base returns early, so the fields stay at their defaults.
            if (baseItem == null) return;
            // doors is not taken from the base and keeps its empty default.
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
        }
    }
}
