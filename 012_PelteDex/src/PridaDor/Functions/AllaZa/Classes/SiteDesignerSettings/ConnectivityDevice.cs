/*
 * Creates a connectivity device item by copying each field of a SettingsItem, with no members of
 * its own.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class ConnectivityDevice : SettingsItem {
        public ConnectivityDevice(SettingsItem? baseItem) {
            // With a null baseItem the constructor returns early and the item keeps its default
            // values.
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
            // Shares the base item's accessories list by reference.
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
        }
    }
}
