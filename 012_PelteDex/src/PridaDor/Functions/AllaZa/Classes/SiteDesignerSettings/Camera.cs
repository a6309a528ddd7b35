/*
 * Creates a camera item by copying a SettingsItem's fields one by one and adds recording settings.
 * A null base gives an item with default values.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class Camera : SettingsItem {
        public Camera(SettingsItem? baseItem) {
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
            // This assigns the same list reference, so adding an accessory through either item
            // changes both.
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
        }

        /// <summary>
        /// Order 100 puts recording after fields with lower Order values in the JSON.
        /// </summary>
        [JsonProperty(Order = 100)]
        public Recording recording { get; set; }
    }
}
