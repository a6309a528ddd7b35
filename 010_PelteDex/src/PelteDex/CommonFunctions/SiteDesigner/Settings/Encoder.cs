/*
 * Creates an Encoder from a SettingsItem by copying twelve members across, and adds no members of
 * its own.
 */
using System.Text;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Encoder : SettingsItem
    {
        public Encoder(SettingsItem baseItem)
        {
            // The early return on null skips the whole copy rather than throwing.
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
