/*
 * Extends BaseSettingsItem with a per-network settings list, which starts as null.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class SettingsItem : BaseSettingsItem
{
    public List<Networksetting> networkSettings { get; set; }
}
