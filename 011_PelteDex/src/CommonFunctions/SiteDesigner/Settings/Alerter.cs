/*
 * Defines an alerter device, which adds no fields of its own. Its constructor fills the shared
 * item fields from an existing SettingsItem. When null is passed, every field keeps its default.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Alerter : SettingsItem
    {
        public Alerter(SettingsItem baseItem)
        {
            if (baseItem == null)
            {
                return;
            }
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
        }
    }
}
