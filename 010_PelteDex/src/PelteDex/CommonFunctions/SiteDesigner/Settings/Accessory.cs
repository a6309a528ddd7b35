/*
 * Builds an accessory settings entry by copying the shared fields of a generic settings item, then
 * adds a category, a category list and a relation type that defaults to "attached".
 */
using System;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Accessory : SettingsItem
    {
        public Accessory(SettingsItem baseItem)
        {
            // On a null base item the copied fields keep their defaults, but the category list and
            // relation type still hold their initial values.
            if (baseItem is null) return;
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
        }

        public string category { get; set; }
        public List<String> categories { get; set; } = new List<string>();
        public string relationType { get; set; } = "attached";

    
    }
}
