/*
 * Extends BaseSettingsItem with a list of Networksetting entries. Unlike the collections in
 * Settings, this list starts null.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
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
}
