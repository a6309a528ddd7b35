/*
 * Turns a generic settings item into a body-worn camera entry by copying its common properties,
 * then adds a profile that the copy leaves unset.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// This class is for the wearable/Body Cam products not the external Sensor modules
    /// </summary>
    public class BodyWornCamera:SettingsItem
    {
        public BodyWornCamera(SettingsItem baseItem)
        {
            // A null source gives an object with every property at its default, rather than an
            // exception.
            if (baseItem == null)
                return;

            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings;
            this.modelName = baseItem.modelName;
            this.modelShortName = baseItem.modelShortName;
            this.productVariantName = baseItem.productVariantName;
            this.piaId = baseItem.piaId;
            // The accessories list is assigned by reference, so the new object and the source
            // share one list.
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
            this.ElementId = baseItem.ElementId;
        }

        public Profile profile { get; set; }
    }
}
