/*
 * People counter device, built from a generic SettingsItem by copying its common fields.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Peoplecounter : SettingsItem
    {
        public Peoplecounter(SettingsItem baseItem)
        {
            // A null base item yields a people counter whose inherited fields all keep their
            // defaults.
            if (baseItem == null)
            {
                return;
            }

            // The copy is shallow, so networkSettings is shared with the base item.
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
