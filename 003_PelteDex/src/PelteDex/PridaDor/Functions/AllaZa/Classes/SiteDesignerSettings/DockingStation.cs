/*
 * Produces a docking station from a generic settings item by copying its id, names, quantity,
 * accessories and other fields across; no members of its own are added.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class DockingStation : SettingsItem
    {
        public DockingStation(SettingsItem baseItem)
        {
            // On a null source the constructor ends here and the new item keeps its initial
            // values.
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
            // The same list instance as the source's, not a copy.
            accessories = baseItem.accessories;
            environment = baseItem.environment;
            recordingScenarioName = baseItem.recordingScenarioName;
            ElementId = baseItem.ElementId;
        }
    }
}
