/*
 * Door is a SettingsItem made from an existing item by copying its shared base fields. It adds two
 * DoorSide entries and a lock count, and these three properties are written last in the JSON
 * output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Door : SettingsItem
    {
        /// <summary>
        /// If baseItem is null the constructor returns early. Inherited fields then keep their
        /// defaults, but nbrOfLocks is still 1 because its initializer runs first.
        /// </summary>
        public Door(SettingsItem baseItem)
        {
            // Copy base data
            if (baseItem == null) return;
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

        /// <summary>
        /// Order values 101 to 103 write sideA, sideB and nbrOfLocks in that sequence, after
        /// members with lower Order.
        /// </summary>
        [JsonProperty(Order = 101)]
        public DoorSide sideA { get; set; }
        [JsonProperty(Order = 102)]
        public DoorSide sideB { get; set; }
        [JsonProperty(Order = 103)]
        public int nbrOfLocks { get; set; } = 1;
    }

    public class DoorSide
    {
        public bool rex { get; set; }
        /// <summary>
        /// The readers list has no initializer, so it is null unless it is assigned or
        /// deserialized.
        /// </summary>
        public List<SettingsItem> readers { get; set; }

    }
}
