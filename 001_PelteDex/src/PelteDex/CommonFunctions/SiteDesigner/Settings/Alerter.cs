/*
 * Turns a generic SettingsItem into an Alerter by copying the same twelve fields the other device
 * wrappers copy; it adds no members of its own.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Alerter : SettingsItem
    {
        public Alerter(SettingsItem baseItem)
        {
            // A null base item returns early, so the new object keeps every default.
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
