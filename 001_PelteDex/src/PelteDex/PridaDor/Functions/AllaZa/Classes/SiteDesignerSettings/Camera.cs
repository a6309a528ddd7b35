/*
 * Extends a settings item with camera data: a recording setup and a list of lenses. It can be
 * built empty or by copying the shared fields of a generic settings item.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Camera : SettingsItem
    {
        [JsonProperty(Order = 100)]
        public Recording recording { get; set; } = null;

        /// <summary>
        /// Order 21 places lenses between the properties with Order 20 and 22 when the camera is
        /// written.
        /// </summary>
        [JsonProperty(Order = 21)] 
        public List<Lens> lenses { get; set; } = new List<Lens>();

        /// <summary>
        /// Leaves recording null and lenses empty. Newtonsoft.Json can also use this public
        /// parameterless constructor to create a Camera when reading.
        /// </summary>
        public Camera()
        {
        }

        /// <summary>
        /// Copies the shared fields, with the accessories list shared by reference. Recording and
        /// lenses are not taken from baseItem and keep their defaults. A null baseItem leaves the
        /// camera as the empty constructor would.
        /// </summary>
        public Camera(SettingsItem baseItem)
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
