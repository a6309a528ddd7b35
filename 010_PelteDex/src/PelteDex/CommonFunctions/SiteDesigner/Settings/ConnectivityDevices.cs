/*
 * Adds no members of its own: it only turns a SettingsItem into this type by copying twelve of
 * that item's members one by one.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class ConnectivityDevices : SettingsItem
    {
        public ConnectivityDevices(SettingsItem baseItem)
        {
            // On null the copy is skipped, and the new object keeps its initial values instead of
            // throwing.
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
