/*
 * Represents a system controller as a SettingsItem with no fields of its own, built by copying a
 * base item.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class SystemController : SettingsItem
    {
        #region constructor
        /// <summary>
        /// Copies every listed field of the base item; list and object fields are assigned by
        /// reference, so the two items share them. A null base returns at once and leaves all
        /// fields at their defaults.
        /// </summary>
        public SystemController(SettingsItem baseItem)
        {
            if (baseItem is null) { return; }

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
        #endregion
    }
}
