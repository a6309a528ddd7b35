/*
 * Builds a connectivity devices entry from a generic SettingsItem by copying its twelve shared
 * fields, with no members beyond those inherited.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class ConnectivityDevices : SettingsItem
    {
        public ConnectivityDevices(SettingsItem baseItem)
        {
            // Returning early on a null base item leaves all inherited fields at their defaults
            // instead of throwing.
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
