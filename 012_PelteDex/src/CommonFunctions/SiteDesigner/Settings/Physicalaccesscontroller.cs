/*
 * A SettingsItem for access controllers that adds a list of doors to the common item fields, which
 * are copied from a base item.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Physicalaccesscontroller : SettingsItem
    {
        public Physicalaccesscontroller(SettingsItem baseItem)
        {
            // A null base yields an item with default fields. The copied networkSettings list is
            // the same instance as the base's.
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
        /// Starts as an empty list on every construction, so doors can be added without a null
        /// check.
        /// </summary>
        public List<Door> doors { get; set; } = new List<Door>();
    }
}
