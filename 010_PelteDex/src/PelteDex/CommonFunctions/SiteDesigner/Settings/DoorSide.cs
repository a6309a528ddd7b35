/*
 * Describes one side of a door as a boolean flag and a list of reader items typed as SettingsItem.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class DoorSide
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool rexEnabledField;

        /// <summary>
        /// Not initialized, unlike the accessories list in BaseSettingsItem, so readers returns
        /// null until it is assigned, and callers must check it before iterating.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SettingsItem> readersField;

        /// <summary>
        /// False by default on a new instance.
        /// </summary>
        public bool RexEnabled
        {
            get
            {
                return this.rexEnabledField;
            }
            set
            {
                this.rexEnabledField = value;
            }
        }

        public List<SettingsItem> readers
        {
            get
            {
                return this.readersField;
            }
            set
            {
                this.readersField = value;
            }
        }
    }
}
