/*
 * Extends BaseSettingsItem with a network-settings list, which, unlike the lists in Settings,
 * starts null.
 */
namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;

public class SettingsItem : BaseSettingsItem
{
    public List<Networksetting> networkSettings { get; set; }
}
