/*
 * Builds a door item from a SettingsItem by copying twelve of its members, and adds two DoorSide
 * values, sideA and sideB. The constructor does not set either side, so both stay null until they
 * are assigned.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Door : SettingsItem
    {
        /// <summary>
        /// Each side is an independent DoorSide; nothing links the two or requires them to differ.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DoorSide sideAField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DoorSide sideBField;

        public Door(SettingsItem baseItem)
        {
            // Without a source item, construction still succeeds and only the copy is skipped;
            // sideA and sideB stay null in either case.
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
        }

        public DoorSide sideA
        {
            get
            {
                return this.sideAField;
            }
            set
            {
                this.sideAField = value;
            }
        }

        public DoorSide sideB
        {
            get
            {
                return this.sideBField;
            }
            set
            {
                this.sideBField = value;
            }
        }
    }
}
