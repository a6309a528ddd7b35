/*
 * Builds a camera from a generic settings item by copying its fields, and adds recording settings
 * and lenses whose JSON orders place them among the base fields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Camera : SettingsItem
    {
        /// <summary>
        /// Unlike the other copying types here, this one also has an empty constructor, which gives
        /// a camera with an empty lens list and no recording.
        /// </summary>
        public Camera() { }
        public Camera(SettingsItem baseItem)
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
        /// <summary>
        /// Order 100 puts recording after every base field, whose orders stop at 26.
        /// </summary>
        [JsonProperty(Order = 100)]
        public Recording recording { get; set; }

        [JsonProperty(Order = 21)]
        public List<Lens> lenses { get; set; } = new List<Lens>();
    }
}
