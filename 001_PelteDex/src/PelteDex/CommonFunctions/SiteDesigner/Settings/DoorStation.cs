/*
 * Converts a generic SettingsItem into a DoorStation by copying the twelve fields shared by all
 * the device wrappers; the class declares nothing further.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class DoorStation : SettingsItem
    {
        public DoorStation(SettingsItem baseItem)
        {
            // On a null base item the constructor stops at once and every field keeps its default
            // value.
            if (baseItem == null)
            {
                return;
            }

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
        }
    }
}
