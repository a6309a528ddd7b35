/*
 * Accessory is a settings item that also carries a category, a category list and a relation type,
 * which AccessoryInfo uses to sort accessories into mount slots. The constructor lifts an existing
 * SettingsItem into this subtype by copying its fields.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Accessory : SettingsItem
    {
        /// <summary>
        /// Json.NET writes these three properties in ascending Order, so 100–102 place them after
        /// any base properties with lower order values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(Order = 100)]
        public string category { get; set; }

        [Newtonsoft.Json.JsonProperty(Order = 101)]
        public List<string> categories { get; set; } = new List<string>();

        /// <summary>
        /// Any accessory built through this class counts as a plain accessory unless relationType
        /// is reassigned after construction.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(Order = 102)]
        public string relationType { get; set; } = "Accessory";

        #region Constructors
        /// <summary>
        /// A null baseItem is allowed and leaves every copied field at its default; otherwise
        /// reference-typed fields share the base item's instances.
        /// </summary>
        public Accessory(SettingsItem baseItem)
        {
            if (baseItem != null)
            {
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
        #endregion Constructors
    }
}
