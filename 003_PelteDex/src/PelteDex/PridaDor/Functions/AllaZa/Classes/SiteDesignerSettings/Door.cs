/*
 * Builds a door from a generic settings item by copying its fields, then adds two door sides and a
 * lock count that are serialized after all base fields.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Door : SettingsItem
    {
        /// <summary>
        /// Like the other device copies, this takes accessories and ElementId too.
        /// </summary>
        public Door(SettingsItem baseItem)
        {
            // A null source skips the copy; sideA and sideB stay null either way, since the
            // constructor never sets them.
            if (baseItem == null)
                return;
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
        [JsonProperty(Order = 101)]
        public DoorSide sideA { get; set; }
        [JsonProperty(Order = 102)]
        public DoorSide sideB { get; set; }
        /// <summary>
        /// The constructor never sets this, so a door keeps one lock until JSON or the caller
        /// changes it.
        /// </summary>
        [JsonProperty(Order = 103)]
        public int nbrOfLocks { get; set; } = 1;
    }
}
