/*
 * Builds a physical access controller item from a plain SettingsItem by copying its shared
 * properties, and adds a list of doors it holds.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Physicalaccesscontroller : SettingsItem
    {
        /// <summary>
        /// Order 100 makes Newtonsoft.Json write doors after every property with a lower Order,
        /// including any without one. The list starts empty, not null.
        /// </summary>
        [JsonProperty(Order = 100)]
        public List<Door> doors { get; set; } = new List<Door>();

        public Physicalaccesscontroller(SettingsItem baseItem)
        {
            // A null baseItem returns at once, leaving every inherited property at its default.
            // doors is still an empty list.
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
