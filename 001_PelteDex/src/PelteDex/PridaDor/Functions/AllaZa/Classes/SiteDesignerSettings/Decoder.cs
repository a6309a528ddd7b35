/*
 * Turns a generic settings item into a decoder by copying its shared fields, and adds no members.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Decoder : SettingsItem
    {
        /// <summary>
        /// A null baseItem leaves all defaults in place. Otherwise this decoder and baseItem refer
        /// to the same accessories list.
        /// </summary>
        public Decoder(SettingsItem baseItem)
        {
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
            recordingScenarioName = baseItem.recordingScenarioName;
            ElementId = baseItem.ElementId;
        }
    }
}
