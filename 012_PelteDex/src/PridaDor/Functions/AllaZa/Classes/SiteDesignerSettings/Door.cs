using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Door : SettingsItem
    {
        /// <summary>
        /// Copies the shared fields from a plain item, so a null base yields a door with only
        /// defaults. Accessories are copied here, as for door stations and encoders.
        /// </summary>
        public Door(SettingsItem baseItem)
        {
            // A null base leaves every inherited field unset rather than throwing.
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
            environment = baseItem.environment;
        }

        /// <summary>
        /// The high order values place the door sides and lock count after the inherited fields in
        /// the JSON.
        /// </summary>
        [JsonProperty(Order = 101)]
        public DoorSide sideA { get; set; }

        [JsonProperty(Order = 102)]
        public DoorSide sideB { get; set; }

        /// <summary>
        /// Defaults to one lock when the property is absent from the file.
        /// </summary>
        [JsonProperty(Order = 103)]
        public int nbrOfLocks { get; set; } = 1;
    }
}
