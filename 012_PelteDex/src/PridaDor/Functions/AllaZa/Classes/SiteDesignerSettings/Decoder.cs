/*
 * Creates a decoder item by copying a SettingsItem's fields one by one and adds no members of its
 * own.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class Decoder : SettingsItem {
        public Decoder(SettingsItem? baseItem) {
            // Returning here on null leaves every field at its default.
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
            // The accessories list is shared with baseItem, not duplicated.
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
        }
    }
}
