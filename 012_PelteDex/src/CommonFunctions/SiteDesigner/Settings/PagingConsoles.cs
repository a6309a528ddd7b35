/*
 * A SettingsItem subtype for paging consoles that adds no members of its own. It is built by
 * copying the shared fields from a generic SettingsItem.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class PagingConsoles : SettingsItem
    {
        public PagingConsoles(SettingsItem baseItem)
        {
            // A null base leaves every field at its default without throwing. The copy is shallow,
            // so networkSettings shares the base item's list.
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
