/*
 * Encoder is a SettingsItem with no extra members. It takes on a general item's identity, model,
 * network, accessory and environment fields by assigning the same fourteen base fields that Door
 * and DoorStation copy.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Encoder : SettingsItem
    {
        public Encoder(SettingsItem baseItem)
        {
            // Copy base data
            if (baseItem == null) return;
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
