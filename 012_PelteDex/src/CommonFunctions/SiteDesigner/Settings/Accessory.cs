using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Accessory : SettingsItem // Inheriting from the base class
    {
        /// <summary>
        /// Builds an accessory from a generic item by copying its shared fields. A null item
        /// returns early and leaves every field at its default.
        /// </summary>
        public Accessory(SettingsItem baseItem)
        {
            if (baseItem == null) return;

            // Assign properties from the base class
            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings; // Get NetworkSettings from the base class
            this.modelName = baseItem.modelName; // Get model name from the base class
            this.modelShortName = baseItem.modelShortName; // Get short model name from the base class
            this.productVariantName = baseItem.productVariantName; // Get product variant name from the base class
            this.piaId = baseItem.piaId; // Get PIA ID from the base class
        }

        public string category { get; set; } // Category of the accessory
        public List<string> categories { get; set; } = new List<string>();
        /// <summary>
        /// Initializers run before the constructor body, so relationType still starts as "cable"
        /// and categories as an empty list when the item is null.
        /// </summary>
        public string relationType { get; set; } = "cable"; // Relationship type


    }
}
