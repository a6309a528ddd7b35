/*
 * Defines the fields that site-designer items have in common: identity and revision strings,
 * descriptive text, a quantity, model naming, an optional numeric id and a list of attached
 * accessories. Each value sits in a private backing field and is reached through a property with
 * the same name, with no checks, so any value, null included, is stored as given. The device
 * constructors copy fields with these names one by one, so a field added here is not copied unless
 * it is added there too.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class BaseSettingsItem
    {
        /// <summary>
        /// Hiding the backing fields from the debugger means a watch window shows each value once,
        /// through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _linkedId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _revision;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _notes;

        /// <summary>
        /// Defaults to 0, so an item built without a quantity reports none.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _quantity;

        /// <summary>
        /// Starts as an empty list, so a new item can take accessories without a null check; the
        /// setter can still replace it with null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<Accessory> _accessories = new System.Collections.Generic.List<Accessory>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _modelName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _modelShortName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _productVariantName;

        /// <summary>
        /// Nullable, so "no id" is kept apart from an id of 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? _piaId;

        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string linkedId
        {
            get
            {
                return _linkedId;
            }
            set
            {
                _linkedId = value;
            }
        }

        public string revision
        {
            get
            {
                return _revision;
            }
            set
            {
                _revision = value;
            }
        }

        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
            }
        }

        public int quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }

        public List<Accessory> accessories
        {
            get
            {
                return _accessories;
            }
            set
            {
                _accessories = value;
            }
        }

        public string modelName
        {
            get
            {
                return _modelName;
            }
            set
            {
                _modelName = value;
            }
        }

        public string modelShortName
        {
            get
            {
                return _modelShortName;
            }
            set
            {
                _modelShortName = value;
            }
        }

        public string productVariantName
        {
            get
            {
                return _productVariantName;
            }
            set
            {
                _productVariantName = value;
            }
        }

        public long? piaId
        {
            get
            {
                return _piaId;
            }
            set
            {
                _piaId = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default: null strings, quantity 0, piaId null and an empty
        /// accessories list.
        /// </summary>
        public BaseSettingsItem()
        {
        }
    }
}
