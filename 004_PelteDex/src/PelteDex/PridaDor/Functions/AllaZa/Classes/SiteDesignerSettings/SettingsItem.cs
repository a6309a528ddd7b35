/*
 * Extends BaseSettingsItem with a list of network settings. Unlike the collections in Settings,
 * this list starts as null, so callers must assign it or check for null.
 */
using System.Collections.Generic;
using System.Diagnostics;
using PelteDex.Classes.SiteDesigner;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class SettingsItem : BaseSettingsItem
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Networksetting> _networkSettings;

        // Properties
        public List<Networksetting> networkSettings
        {
            get { return _networkSettings; }
            set { _networkSettings = value; }
        }
    }
}
