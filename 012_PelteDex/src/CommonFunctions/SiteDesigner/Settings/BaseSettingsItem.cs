using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{

    /// <summary>
    /// Plain data holder for the fields that device records share.
    /// </summary>
    public class BaseSettingsItem
    {
        public string id { get; set; }
        public string linkedId { get; set; }
        public string revision { get; set; }
        public string description { get; set; }
        public string name { get; set; }
        public string notes { get; set; }
        public int quantity { get; set; }
        /// <summary>
        /// Starts as an empty list, so items can be added without a null check.
        /// </summary>
        public List<Accessory> accessories { get; set; } = new List<Accessory>();
        public string modelName { get; set; } // Model name
        public string modelShortName { get; set; } // Short model name
        public string productVariantName { get; set; } // Product variant name
        /// <summary>
        /// Nullable, so a missing ID stays null rather than becoming 0.
        /// </summary>
        public long? piaId { get; set; } // PIA ID

    }

    public class Blocker
    {
        public string color { get; set; }
        public List<Polyline> polyline { get; set; } = new List<Polyline>();
    }


    public class Camera : SettingsItem // Inheriting from the base class
    {
        /// <summary>
        /// Copies only the shared fields. recording is not set here and stays null until assigned.
        /// </summary>
        public Camera(SettingsItem baseItem)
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
        public Recording recording {  get; set; }
    }
}
