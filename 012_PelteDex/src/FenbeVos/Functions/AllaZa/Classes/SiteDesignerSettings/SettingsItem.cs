/*
 * Extends BaseSettingsItem with a list of network settings; unlike the lists in Settings, this one
 * starts null until assigned.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;

public class SettingsItem : BaseSettingsItem
{
	private List<Networksetting> _networkSettings;

	public List<Networksetting> networkSettings
	{
		get
		{
			return _networkSettings;
		}
		set
		{
			_networkSettings = value;
		}
	}
}
