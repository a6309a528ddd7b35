/*
 * Wraps a generic settings item as an externally mounted camera extension, copying its common
 * properties and adding nothing of its own.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// These are the exterior cameras mounted externally to the device it connects to
    /// </summary>
    public class CameraExtension : SettingsItem
    {
        public CameraExtension(SettingsItem baseItem)
        {
            // On null, the early return leaves all properties at their defaults instead of
            // throwing.
            if (baseItem == null)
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
            // Assigns the same list object, so later edits to either item's accessories show in
            // both.
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
            this.ElementId = baseItem.ElementId;
        }
    }
}
