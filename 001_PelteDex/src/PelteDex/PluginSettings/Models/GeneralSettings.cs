using System;
using Autodesk.Revit.UI;
using PelteDex.PluginSettings.Core.Models;
using PelteDex.PluginSettings.Core.Services;

namespace PelteDex.PluginSettings.Models
{
    /// <summary>
    /// The setting model of the general page (written from its callers; no copy was in the repo).
    /// Load reads the values in effect (PelteDex.RenraBex.Settings for the folder and product
    /// options, PluginSettings.Settings for the cache options, Global for the updater switch);
    /// Save writes them back and stores them (registry; the updater switch through the storage
    /// service).
    /// </summary>
    public class GeneralSettings : SettingModelBase
    {
        private const string TemporarilyDisableUpdatersKey = "TemporarilyDisableUpdaters";

        private readonly ISettingsStorageService _storageService;

        private string _localFolder;
        private bool _resetFilterOnOfflineMode;
        private string _defaultSystem;
        private bool _overwriteSharedFamilies;
        private bool _temporarilyDisableUpdaters;
        private bool _usePersistentCache;
        private int _cacheExpirationHours;
        private bool _loadProductCacheOnStartup;

        public GeneralSettings(ISettingsStorageService storageService, ExternalCommandData commandData)
        {
            _storageService = storageService;
            CommandData = commandData;
            Load();
        }

        public override string SettingName => "GeneralSettings";

        public ExternalCommandData CommandData { get; }

        public string LocalFolder
        {
            get => _localFolder;
            set => SetProperty(ref _localFolder, value);
        }

        public bool ResetFilterOnOfflineMode
        {
            get => _resetFilterOnOfflineMode;
            set => SetProperty(ref _resetFilterOnOfflineMode, value);
        }

        public string DefaultSystem
        {
            get => _defaultSystem;
            set => SetProperty(ref _defaultSystem, value);
        }

        public bool OverwriteSharedFamilies
        {
            get => _overwriteSharedFamilies;
            set => SetProperty(ref _overwriteSharedFamilies, value);
        }

        public bool TemporarilyDisableUpdaters
        {
            get => _temporarilyDisableUpdaters;
            set => SetProperty(ref _temporarilyDisableUpdaters, value);
        }

        public bool UsePersistentCache
        {
            get => _usePersistentCache;
            set => SetProperty(ref _usePersistentCache, value);
        }

        public int CacheExpirationHours
        {
            get => _cacheExpirationHours;
            set => SetProperty(ref _cacheExpirationHours, value);
        }

        public bool LoadProductCacheOnStartup
        {
            get => _loadProductCacheOnStartup;
            set => SetProperty(ref _loadProductCacheOnStartup, value);
        }

        /// <summary>
        /// The local folder with its environment variables expanded.
        /// </summary>
        public string GetExpandedLocalFolder()
        {
            return Environment.ExpandEnvironmentVariables(LocalFolder ?? string.Empty);
        }

        public override void Load()
        {
            _localFolder = PelteDex.RenraBex.Settings.LocalFolder;
            _resetFilterOnOfflineMode = PelteDex.RenraBex.Settings.ResetFilterOnOfflineMode;
            _defaultSystem = PelteDex.RenraBex.Settings.DefaultSystem;
            _overwriteSharedFamilies = PelteDex.RenraBex.Settings.OverwriteSharedFamilies;
            _temporarilyDisableUpdaters = _storageService != null
                ? _storageService.LoadBool(TemporarilyDisableUpdatersKey, Global.TemporarilyDisableUpdaters)
                : Global.TemporarilyDisableUpdaters;
            Global.TemporarilyDisableUpdaters = _temporarilyDisableUpdaters;
            _usePersistentCache = Settings.UsePersistentCache;
            _cacheExpirationHours = Settings.CacheExpirationHours;
            _loadProductCacheOnStartup = Settings.LoadProductCacheOnStartup;
            MarkAsUnchanged();
        }

        public override void Save()
        {
            PelteDex.RenraBex.Settings.LocalFolder = _localFolder;
            PelteDex.RenraBex.Settings.ResetFilterOnOfflineMode = _resetFilterOnOfflineMode;
            PelteDex.RenraBex.Settings.DefaultSystem = _defaultSystem;
            PelteDex.RenraBex.Settings.OverwriteSharedFamilies = _overwriteSharedFamilies;
            Global.TemporarilyDisableUpdaters = _temporarilyDisableUpdaters;
            _storageService?.SaveBool(TemporarilyDisableUpdatersKey, _temporarilyDisableUpdaters);
            Settings.UsePersistentCache = _usePersistentCache;
            Settings.CacheExpirationHours = _cacheExpirationHours;
            Settings.LoadProductCacheOnStartup = _loadProductCacheOnStartup;
            PelteDex.RenraBex.Settings.Save();
            Settings.Save();
            MarkAsUnchanged();
        }

        /// <summary>
        /// Back to the defaults of a new installation.
        /// </summary>
        public override void Reset()
        {
            LocalFolder = Environment.ExpandEnvironmentVariables(Global.localFolder);
            ResetFilterOnOfflineMode = false;
            DefaultSystem = "Automatic";
            OverwriteSharedFamilies = true;
            TemporarilyDisableUpdaters = false;
            UsePersistentCache = true;
            CacheExpirationHours = 168;
            LoadProductCacheOnStartup = true;
        }
    }
}
