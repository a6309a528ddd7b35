/*
 * Turns a SettingsItem into a Peoplecounter by copying its shared properties one by one. It adds
 * no members of its own.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Peoplecounter : SettingsItem
    {
        public Peoplecounter(SettingsItem baseItem)
        {
            // A null baseItem returns at once, leaving every inherited property at its default
            // instead of throwing.
            if (baseItem == null) { return; };

            // Any SettingsItem property not assigned below keeps its default on the new object.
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
