/*
 * Turns a generic settings item into a body worn camera by copying its id, names, quantity,
 * accessories and other fields, then adds a profile.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class BodyWornCamera : SettingsItem
    {
        public BodyWornCamera(SettingsItem baseItem)
        {
            // A null source leaves the object at its defaults, such as an empty accessories list
            // and a zero quantity.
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
            // Shares the source's list rather than copying it, so adding an accessory to one item
            // shows on both.
            accessories = baseItem.accessories;
            environment = baseItem.environment;
            recordingScenarioName = baseItem.recordingScenarioName;
            ElementId = baseItem.ElementId;
        }

        public Profile profile { get; set; }
    }
}
