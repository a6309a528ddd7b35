/*
 * Builds an accessory settings entry from a generic SettingsItem by copying its shared members in
 * the constructor. It then adds accessory-only category data, which serializes after members with
 * lower JsonProperty Order values because its Order values are 100 to 102.
 */
using System.Collections.Generic;

using PelteDex.Classes.RevitExtensions;

using Autodesk.Revit.DB;

using Newtonsoft.Json;

using ElementId = Autodesk.Revit.DB.ElementId;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Accessory : SettingsItem
    {
        /// <summary>
        /// A null baseItem makes the constructor return at once, so every member keeps its initial
        /// value, such as an empty categories list and a relationType of "optional".
        /// </summary>
        public Accessory(SettingsItem baseItem)
        {
            if (baseItem == null) return;

            // These are plain assignments, so any reference-typed member stays shared with
            // baseItem rather than copied. Unlike the other item types, accessories is not copied
            // here, so the accessory keeps its own initial value for it.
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
        }

        /// <summary>
        /// Gets or sets the value of category
        /// </summary>
        [JsonProperty(Order = 100)]
        public string? category { get; set; }

        /// <summary>
        /// Gets or sets the value of categories
        /// </summary>
        [JsonProperty(Order = 101)]
        public List<string>? categories { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the value of relationType
        /// </summary>
        [JsonProperty(Order = 102)]
        public string? relationType { get; set; } = "optional";
    }
}
