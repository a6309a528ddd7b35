/*
 * Builds an accessory settings item from a general SettingsItem by copying its identity, model,
 * network and environment values one by one. It adds category and relation fields, which have
 * JsonProperty Order values from 100 up and so are written after any fields with lower Order
 * values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class Accessory : SettingsItem {
        /// <summary>
        /// A null baseItem ends the constructor at once, but field initializers have already run,
        /// so the item still has an empty categories list and relationType MOUNT.
        /// </summary>
        public Accessory(SettingsItem? baseItem) {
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
            this.environment = baseItem.environment;
        }

        [JsonProperty(Order = 100)]
        public string category { get; set; }

        [JsonProperty(Order = 101)]
        public List<string> categories { get; set; } = [];

        [JsonProperty(Order = 102)]
        public string relationType { get; set; } = "MOUNT";
    }
}
