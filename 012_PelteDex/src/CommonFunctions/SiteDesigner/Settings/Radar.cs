/*
 * A radar item that adds nothing to SettingsItem. Its constructor copies the shared fields from a
 * generic base item.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Radar : SettingsItem
    {
        public Radar(SettingsItem baseItem)
        {
            // A null base returns early, leaving defaults. The copy is shallow: networkSettings
            // points at the base's list.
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
        }
    }
}
