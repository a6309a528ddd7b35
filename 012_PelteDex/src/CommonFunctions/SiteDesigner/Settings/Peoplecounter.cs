/*
 * A people counter item with no extra members, filled by copying the common fields of a given
 * SettingsItem.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Peoplecounter : SettingsItem
    {
        public Peoplecounter(SettingsItem baseItem)
        {
            // With a null argument the object is still created, just empty. The networkSettings
            // list reference is shared with the base, not cloned.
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
