/*
 * Builds an encoder from a plain settings item by copying its shared fields one at a time.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Encoder : SettingsItem
    {
        /// <summary>
        /// A null base returns at once, leaving only the defaults the base class gives. Each field
        /// is copied by its own assignment, so a field later added to SettingsItem is dropped here
        /// unless a line is added for it.
        /// </summary>
        public Encoder(SettingsItem baseItem)
        {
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

            accessories = baseItem.accessories;
            environment = baseItem.environment;
        }
    }
}
