/*
 * Extends BaseSettingsItem with a network settings list, which starts null.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class SettingsItem : BaseSettingsItem
    {
        public List<Networksetting> networkSettings { get; set; }
    }
}
