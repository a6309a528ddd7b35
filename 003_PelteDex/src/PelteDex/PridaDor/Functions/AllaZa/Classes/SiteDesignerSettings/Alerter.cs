/*
 * Wraps a settings item as an alerter by copying its fields in the constructor, including the
 * accessories list and the element id.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Alerter: SettingsItem
    {
        /// <summary>
        /// A null base item leaves all fields at their defaults. The accessories reference is
        /// assigned, not cloned, so the alerter and the base item share one list.
        /// </summary>
        public Alerter(SettingsItem baseItem)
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
            recordingScenarioName = baseItem.recordingScenarioName;
            ElementId = baseItem.ElementId;
        }
    }
}
