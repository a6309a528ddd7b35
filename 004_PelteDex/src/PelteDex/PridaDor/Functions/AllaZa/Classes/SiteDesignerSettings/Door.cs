/*
 * Door entry built from a generic settings item, whose common properties are copied, plus two door
 * sides and a lock count; each side holds a flag and a list of reader items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Door : SettingsItem
    {
        /// <summary>
        /// Like the other device constructors, this one copies accessories and ElementId too.
        /// </summary>
        public Door(SettingsItem baseItem) 
        {
            // With a null source the door keeps its defaults: no sides and one lock.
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
            this.accessories = baseItem.accessories;
            this.ElementId = baseItem.ElementId;
            this.environment = baseItem.environment;
            this.recordingScenarioName = baseItem.recordingScenarioName;
        }

        /// <summary>
        /// Orders 101 to 103 place the door-specific properties after the lower-ordered ones in the
        /// JSON output.
        /// </summary>
        [JsonProperty(Order = 101)]
        public DoorSide sideA { get; set; }
        [JsonProperty(Order = 102)]
        public DoorSide sideB { get; set; }
        [JsonProperty(Order = 103)]
        public int nbrOfLocks { get; set; } = 1;
    }

    public class DoorSide
    {
        public bool rex { get; set; } = false;
        /// <summary>
        /// Has no initializer, so readers is null until assigned, unlike the empty lists used
        /// elsewhere.
        /// </summary>
        public List<SettingsItem> readers { get;set; }
    }
}
