/*
 * Wraps a generic SettingsItem as an accessory entry by copying its twelve shared fields, and adds
 * a single category, a category list and a relation type.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    using System.Collections.Generic;

    public class Accessory : SettingsItem
    {
        public Accessory(SettingsItem baseItem)
        {
            // A null base item returns early, so the inherited fields keep their defaults, while
            // categories is still an empty list and relationType is still HAS.
            if (baseItem == null)
            {
                return;
            }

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
        }

        public string category { get; set; }

        public List<string> categories { get; set; } = new List<string>();

        public string relationType { get; set; } = "HAS";
    }
}
