/*
 * Turns a general SettingsItem into an alerter item by copying its fields one by one, and a null
 * base leaves every field at its default. Accessories is assigned by reference, so both items
 * share one list.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class Alerter : SettingsItem {
        public Alerter(SettingsItem? baseItem) {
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
    }
}
