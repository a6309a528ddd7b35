namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Alerter : SettingsItem // Inheriting from the base class
    {
        /// <summary>
        /// Copies the shared fields of a generic item. With a null item it returns early and every
        /// field keeps its default.
        /// </summary>
        public Alerter(SettingsItem baseItem)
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
    }

    /// <summary>
    /// Both flags are false unless set.
    /// </summary>
    public class Audio
    {
        public bool liveViewEnabled { get; set; }
        public bool recordingEnabled { get; set; }
    }
}
