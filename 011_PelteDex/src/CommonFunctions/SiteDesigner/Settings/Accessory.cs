/*
 * Models an accessory entry with one category, a list of categories and a relation type. Its
 * constructor takes the shared fields from an existing SettingsItem. BaseSettingsItem keeps its
 * accessories as a list of this type, so accessories hang off other items.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Accessory : SettingsItem
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _category;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _categories = new List<string>();

        /// <summary>
        /// An accessory has the relation type "default" unless a caller assigns another value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _relationType = "default";

        public string category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        public List<string> categories
        {
            get
            {
                return _categories;
            }
            set
            {
                _categories = value;
            }
        }

        public string relationType
        {
            get
            {
                return _relationType;
            }
            set
            {
                _relationType = value;
            }
        }

        /// <summary>
        /// Builds an accessory from another item by assigning each listed base field from it; the
        /// category fields keep their own defaults.
        /// </summary>
        public Accessory(SettingsItem baseItem)
        {
            // With no source item, the accessory keeps every default: null fields, an empty
            // categories list and "default" as its relation type.
            if (baseItem == null)
            {
                return;
            }
            base.id = baseItem.id;
            base.linkedId = baseItem.linkedId;
            base.revision = baseItem.revision;
            base.description = baseItem.description;
            base.name = baseItem.name;
            base.notes = baseItem.notes;
            base.quantity = baseItem.quantity;
            base.networkSettings = baseItem.networkSettings;
            base.modelName = baseItem.modelName;
            base.modelShortName = baseItem.modelShortName;
            base.productVariantName = baseItem.productVariantName;
            base.piaId = baseItem.piaId;
        }
    }
}
