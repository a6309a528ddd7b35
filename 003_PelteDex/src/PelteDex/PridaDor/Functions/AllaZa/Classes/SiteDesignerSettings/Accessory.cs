/*
 * Wraps a settings item as an accessory that adds a category, a list of categories and a relation
 * type, filling the inherited fields from the base item in its constructor.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{

    public class Accessory : SettingsItem
    {
        /// <summary>
        /// This is the category of this accessory. This is displayed as a custom property.
        /// </summary>
        [JsonProperty( Order = 100 )]
        public string category { get; set; }

        [JsonProperty( Order = 101 )]
        public List<string> categories { get; set; } = [];

        /// <summary>
        /// Defaults to "mount". AccessoryInfo picks accessories by comparing this value with
        /// relation-type constants.
        /// </summary>
        [JsonProperty( Order = 102 )]
        public string relationType { get; set; } = "mount";

        /// <summary>
        /// A null base item leaves every inherited field at its default. The accessories list and
        /// ElementId are not among the fields copied here.
        /// </summary>
        public Accessory( SettingsItem baseItem )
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
            environment = baseItem.environment;
            recordingScenarioName = baseItem.recordingScenarioName;
        }
    }
}
