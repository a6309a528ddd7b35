using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Models;
using PelteDex.PluginSettings.Core.Services;

namespace PelteDex.PluginSettings.Models
{
    /// <summary>
    /// The setting model of the developer page (written from its callers; no copy was in the repo):
    /// the developer switches of PluginSettings.Settings, read by Load and written and stored by
    /// Save.
    /// </summary>
    public class DeveloperSettings : SettingModelBase
    {
        private readonly ISettingsStorageService _storageService;

        private bool _legacyDesignStandardMode;
        private bool _showDeveloperButtons;
        private bool _useAxisFileBlob;
        private bool _useRedisCache;
        private bool _onlyLoadableFamilies;

        public DeveloperSettings(ISettingsStorageService storageService, ExternalCommandData commandData)
        {
            _storageService = storageService;
            CommandData = commandData;
            Load();
        }

        public override string SettingName => "DeveloperSettings";

        public ExternalCommandData CommandData { get; }

        public bool LegacyDesignStandardMode
        {
            get => _legacyDesignStandardMode;
            set => SetProperty(ref _legacyDesignStandardMode, value);
        }

        public bool ShowDeveloperButtons
        {
            get => _showDeveloperButtons;
            set => SetProperty(ref _showDeveloperButtons, value);
        }

        public bool UseAxisFileBlob
        {
            get => _useAxisFileBlob;
            set => SetProperty(ref _useAxisFileBlob, value);
        }

        public bool UseRedisCache
        {
            get => _useRedisCache;
            set => SetProperty(ref _useRedisCache, value);
        }

        public bool OnlyLoadableFamilies
        {
            get => _onlyLoadableFamilies;
            set => SetProperty(ref _onlyLoadableFamilies, value);
        }

        public override void Load()
        {
            _legacyDesignStandardMode = Settings.LegacyDesignStandardMode;
            _showDeveloperButtons = Settings.ShowDeveloperButtons;
            _useAxisFileBlob = Settings.UseAxisFileBlob;
            _useRedisCache = Settings.UseRedisCache;
            _onlyLoadableFamilies = Settings.OnlyLoadableFamilies;
            MarkAsUnchanged();
        }

        public override void Save()
        {
            Settings.LegacyDesignStandardMode = _legacyDesignStandardMode;
            Settings.ShowDeveloperButtons = _showDeveloperButtons;
            Settings.UseAxisFileBlob = _useAxisFileBlob;
            Settings.UseRedisCache = _useRedisCache;
            Settings.OnlyLoadableFamilies = _onlyLoadableFamilies;
            Settings.Save();
            MarkAsUnchanged();
        }

        public override void Reset()
        {
            LegacyDesignStandardMode = false;
            ShowDeveloperButtons = false;
            UseAxisFileBlob = true;
            UseRedisCache = true;
            OnlyLoadableFamilies = true;
        }
    }
}
