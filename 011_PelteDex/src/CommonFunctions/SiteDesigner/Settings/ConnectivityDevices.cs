/*
 * Defines a connectivity device that adds no fields of its own. Its constructor copies the shared
 * item fields from an existing SettingsItem and keeps the defaults when given null.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class ConnectivityDevices : SettingsItem
    {
        public ConnectivityDevices(SettingsItem baseItem)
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
