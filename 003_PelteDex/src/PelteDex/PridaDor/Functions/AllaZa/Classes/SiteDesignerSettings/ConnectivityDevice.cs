/*
 * Creates a connectivity device from a generic settings item through a field by field copy and
 * declares nothing beyond what it inherits.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class ConnectivityDevice : SettingsItem
    {
        public ConnectivityDevice(SettingsItem baseItem)
        {
            // Nothing is copied when the source is null, so the result keeps defaults such as an
            // empty accessories list.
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
            // Both items then point at one accessories list.
            accessories = baseItem.accessories;
            environment = baseItem.environment;
            recordingScenarioName = baseItem.recordingScenarioName;
            ElementId = baseItem.ElementId;
        }
    }
}
