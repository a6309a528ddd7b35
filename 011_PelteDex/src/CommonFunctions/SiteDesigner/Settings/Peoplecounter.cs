/*
 * Adds no members to SettingsItem. Its constructor makes a people counter from a generic item by
 * copying twelve shared fields.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Peoplecounter : SettingsItem
    {
        public Peoplecounter(SettingsItem baseItem)
        {
            // When the base is null the constructor returns at once, leaving the new object with
            // default field values.
            if (baseItem == null) return;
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
