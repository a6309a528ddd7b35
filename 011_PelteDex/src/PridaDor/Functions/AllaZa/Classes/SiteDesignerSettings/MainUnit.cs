/*
 * Builds a main-unit item from a plain SettingsItem by copying its shared properties one by one,
 * and adds its own list of sensor-unit items.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class MainUnit : SettingsItem
    {
        /// <summary>
        /// Order 100 makes Newtonsoft.Json write sensorUnits after every property with a lower
        /// Order, including any without one. The list starts empty rather than null.
        /// </summary>
        [JsonProperty(Order = 100)]
        public List<SettingsItem> sensorUnits { get; set; } = new List<SettingsItem>();

        public MainUnit(SettingsItem baseItem)
        {
            // A null baseItem returns at once, leaving every inherited property at its default
            // instead of throwing. sensorUnits is still an empty list.
            if (baseItem == null) { return; };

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
    }
}
