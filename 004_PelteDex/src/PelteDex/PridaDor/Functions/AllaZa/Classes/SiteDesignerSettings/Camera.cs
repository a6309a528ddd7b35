/*
 * Camera entry built either empty or from a generic settings item, whose common properties are
 * copied, adding recording settings and a list of lenses.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Camera:SettingsItem
    {
        /// <summary>
        /// Leaves every property at its default: lenses is an empty list and recording is null.
        /// </summary>
        public Camera()
        {
        }
        public Camera(SettingsItem baseItem)
        {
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
            // Shares the source's accessories list instead of copying its items.
            this.accessories = baseItem.accessories;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
            this.ElementId = baseItem.ElementId;
        }

        [JsonProperty(Order = 100)]
        public Recording recording { get; set; }

        /// <summary>
        /// Newtonsoft orders output by Order, so lenses is written well before recording at 100.
        /// </summary>
        [JsonProperty(Order = 21)]
        public List<Lens> lenses { get; set; } = new List<Lens>();

    }
}
