/*
 * Creates a body-worn camera item by copying a SettingsItem's fields and adds a profile. A null
 * base leaves every field at its default, and the accessories list is shared with the base by
 * reference.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class BodyWornCamera : SettingsItem {
        public BodyWornCamera(SettingsItem? baseItem) {
            if (baseItem is null)
                return;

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
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
        }

        /// <summary>
        /// The constructor never sets profile, so it stays null until assigned or deserialized.
        /// </summary>
        public Profile profile { get; set; }
    }
}
