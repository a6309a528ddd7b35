/*
 * Holds the common descriptive data of one site item: identifiers, revision, text fields, a count,
 * model and variant names, a nullable numeric id and a list of Accessory entries. Each public
 * property reads and writes only its own private field, with no checks or side effects. Any value
 * is stored as given, including null strings and a zero or negative quantity. The accessories list
 * starts out empty rather than null, so code can add to a fresh instance without a null check,
 * though the setter can still replace the list with null.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class BaseSettingsItem
    {
        /// <summary>
        /// Every backing field carries this attribute, which hides it from debugger views, so the
        /// debugger shows only the matching public properties and not each value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string idField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string linkedIdField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string revisionField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string descriptionField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nameField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string notesField;

        /// <summary>
        /// Defaults to 0 on a new instance, and nothing here keeps it positive.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int quantityField;

        /// <summary>
        /// Created along with the object, so the getter returns an empty list, not null, until a
        /// setter replaces it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Accessory> accessoriesField = new List<Accessory>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string modelNameField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string modelShortNameField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string productVariantNameField;

        /// <summary>
        /// Nullable, so a missing value stays null instead of defaulting to 0; callers must check
        /// HasValue before using it as a number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? piaIdField;

        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string linkedId
        {
            get
            {
                return this.linkedIdField;
            }
            set
            {
                this.linkedIdField = value;
            }
        }

        public string revision
        {
            get
            {
                return this.revisionField;
            }
            set
            {
                this.revisionField = value;
            }
        }

        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string notes
        {
            get
            {
                return this.notesField;
            }
            set
            {
                this.notesField = value;
            }
        }

        public int quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }

        /// <summary>
        /// Returns the stored list itself, so items added or removed through this getter change
        /// this object's own list.
        /// </summary>
        public List<Accessory> accessories
        {
            get
            {
                return this.accessoriesField;
            }
            set
            {
                this.accessoriesField = value;
            }
        }

        public string modelName
        {
            get
            {
                return this.modelNameField;
            }
            set
            {
                this.modelNameField = value;
            }
        }

        public string modelShortName
        {
            get
            {
                return this.modelShortNameField;
            }
            set
            {
                this.modelShortNameField = value;
            }
        }

        public string productVariantName
        {
            get
            {
                return this.productVariantNameField;
            }
            set
            {
                this.productVariantNameField = value;
            }
        }

        public long? piaId
        {
            get
            {
                return this.piaIdField;
            }
            set
            {
                this.piaIdField = value;
            }
        }
    }
}
