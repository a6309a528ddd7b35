/*
 * Describes a door: two sides, each with a flag and a list of readers, plus a lock count, on top
 * of the shared fields. These are copied from a generic settings item when the door is built.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Door : SettingsItem
    {
        /// <summary>
        /// Order 101 to 103 writes sideA, then sideB, then nbrOfLocks after every property with a
        /// lower Order. Neither side has a default, so both stay null until they are assigned.
        /// </summary>
        [JsonProperty(Order = 101)]
        public DoorSide sideA { get; set; }
        [JsonProperty(Order = 102)]
        public DoorSide sideB { get; set; }
        /// <summary>
        /// Starts at 1, including when baseItem is null. The constructor never changes it.
        /// </summary>
        [JsonProperty(Order = 103)]
        public int nbrOfLocks { get; set; } = 1;

        /// <summary>
        /// Copies the base item's details, accessories and ElementId included. A null baseItem
        /// leaves every property at its default.
        /// </summary>
        public Door(SettingsItem baseItem)
        {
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
            ElementId = baseItem.ElementId;
            environment = baseItem.environment;
            recordingScenarioName = baseItem.recordingScenarioName;
        }
    }
}
