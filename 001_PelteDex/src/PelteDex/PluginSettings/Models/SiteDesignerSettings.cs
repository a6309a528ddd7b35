using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Models;
using PelteDex.PluginSettings.Core.Services;

namespace PelteDex.PluginSettings.Models
{
    /// <summary>
    /// The setting model of the site designer page (written from its callers; no copy was in the
    /// repo): whether the ASDS export and import take the maps along, read from
    /// PluginSettings.Settings by Load and written and stored by Save (PluginSettings.Settings keeps
    /// them, so the storage service the pages are given is not used).
    /// </summary>
    public class SiteDesignerSettings : SettingModelBase
    {
        private bool _sdAsdsExportMaps;
        private bool _sdAsdsImportMaps;

        public SiteDesignerSettings(ISettingsStorageService storageService, ExternalCommandData commandData)
        {
            CommandData = commandData;
            Load();
        }

        public override string SettingName => "SiteDesignerSettings";

        public ExternalCommandData CommandData { get; }

        public bool SDAsdsExportMaps
        {
            get => _sdAsdsExportMaps;
            set => SetProperty(ref _sdAsdsExportMaps, value);
        }

        public bool SDAsdsImportMaps
        {
            get => _sdAsdsImportMaps;
            set => SetProperty(ref _sdAsdsImportMaps, value);
        }

        public override void Load()
        {
            _sdAsdsExportMaps = Settings.SDAsdsExportMaps;
            _sdAsdsImportMaps = Settings.SDAsdsImportMaps;
            MarkAsUnchanged();
        }

        public override void Save()
        {
            Settings.SDAsdsExportMaps = _sdAsdsExportMaps;
            Settings.SDAsdsImportMaps = _sdAsdsImportMaps;
            Settings.Save();
            MarkAsUnchanged();
        }

        public override void Reset()
        {
            SDAsdsExportMaps = false;
            SDAsdsImportMaps = false;
        }
    }
}
