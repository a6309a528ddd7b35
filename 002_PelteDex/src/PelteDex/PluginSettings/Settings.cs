using System;
using System.Collections.Generic;

namespace PelteDex.PluginSettings
{
    /// <summary>
    /// The plug-in's global settings (written from its callers; no copy was in the repo). All
    /// members are static, so one set of values is shared by the whole session. Load and Save keep
    /// them under Global.registryPath, like PelteDex.RenraBex.Settings; the settings both classes
    /// have (LocalFolder, UseAxisFileBlob, UseRedisCache, OnlyLoadableFamilies) are read from and
    /// written to RenraBex.Settings, so the two never disagree. Every change of value raises
    /// SettingChanged with the setting's name and its old and new value.
    /// </summary>
    public static class Settings
    {
        private static bool _sdAsdsExportImport = false;
        private static bool _legacyDesignStandardMode = false;
        private static bool _showDeveloperButtons = false;
        private static int _cacheExpirationHours = 168;
        private static bool _loadProductCacheOnStartup = true;
        private static bool _usePersistentCache = true;

        /// <summary>
        /// Raised when a global setting changes, and for project settings through
        /// OnProjectSettingChanged.
        /// </summary>
        public static event EventHandler<SettingsChangedEventArgs> SettingChanged;

        /// <summary>
        /// The local folder of the catalogue files; environment variables are expanded.
        /// </summary>
        public static string LocalFolder
        {
            get => PelteDex.RenraBex.Settings.LocalFolder;
            set
            {
                var old = PelteDex.RenraBex.Settings.LocalFolder;
                PelteDex.RenraBex.Settings.LocalFolder = value;
                Changed(nameof(LocalFolder), old, PelteDex.RenraBex.Settings.LocalFolder);
            }
        }

        /// <summary>
        /// The folder the products' local files (family files, images) are kept under: the local
        /// folder.
        /// </summary>
        public static string CommonLocalFolderBase => LocalFolder;

        public static bool UseAxisFileBlob
        {
            get => PelteDex.RenraBex.Settings.UseAxisFileBlob;
            set
            {
                var old = PelteDex.RenraBex.Settings.UseAxisFileBlob;
                PelteDex.RenraBex.Settings.UseAxisFileBlob = value;
                Changed(nameof(UseAxisFileBlob), old, value);
            }
        }

        public static bool UseRedisCache
        {
            get => PelteDex.RenraBex.Settings.UseRedisCache;
            set
            {
                var old = PelteDex.RenraBex.Settings.UseRedisCache;
                PelteDex.RenraBex.Settings.UseRedisCache = value;
                Changed(nameof(UseRedisCache), old, value);
            }
        }

        public static bool OnlyLoadableFamilies
        {
            get => PelteDex.RenraBex.Settings.OnlyLoadableFamilies;
            set
            {
                var old = PelteDex.RenraBex.Settings.OnlyLoadableFamilies;
                PelteDex.RenraBex.Settings.OnlyLoadableFamilies = value;
                Changed(nameof(OnlyLoadableFamilies), old, value);
            }
        }

        /// <summary>
        /// Whether the site designer panel offers the ADSDS export and import.
        /// </summary>
        public static bool SDAsdsExportImport
        {
            get => _sdAsdsExportImport;
            set => Set(ref _sdAsdsExportImport, value, nameof(SDAsdsExportImport));
        }

        /// <summary>
        /// Whether the legacy design standards are offered beside the current ones.
        /// </summary>
        public static bool LegacyDesignStandardMode
        {
            get => _legacyDesignStandardMode;
            set => Set(ref _legacyDesignStandardMode, value, nameof(LegacyDesignStandardMode));
        }

        public static bool ShowDeveloperButtons
        {
            get => _showDeveloperButtons;
            set => Set(ref _showDeveloperButtons, value, nameof(ShowDeveloperButtons));
        }

        /// <summary>
        /// Age in hours after which the product cache is refreshed (0 or less means 168).
        /// </summary>
        public static int CacheExpirationHours
        {
            get => _cacheExpirationHours;
            set => Set(ref _cacheExpirationHours, value, nameof(CacheExpirationHours));
        }

        /// <summary>
        /// Whether the product cache is loaded when the add-in starts.
        /// </summary>
        public static bool LoadProductCacheOnStartup
        {
            get => _loadProductCacheOnStartup;
            set => Set(ref _loadProductCacheOnStartup, value, nameof(LoadProductCacheOnStartup));
        }

        /// <summary>
        /// Whether the product catalogue is kept on disk between sessions (ProductCacheService).
        /// </summary>
        public static bool UsePersistentCache
        {
            get => _usePersistentCache;
            set => Set(ref _usePersistentCache, value, nameof(UsePersistentCache));
        }

        /// <summary>
        /// Reports a change of a project (document) setting to the SettingChanged listeners;
        /// document title and path are not part of the event.
        /// </summary>
        public static void OnProjectSettingChanged(string settingName, object oldValue, object newValue, string documentTitle, string documentPath)
        {
            SettingChanged?.Invoke(null, new SettingsChangedEventArgs(settingName, oldValue, newValue));
        }

        public static void Save()
        {
            PelteDex.RenraBex.RegisterBase.SaveSettingsToRegistry(typeof(Settings), Global.registryPath);
        }

        public static void Load()
        {
            PelteDex.RenraBex.RegisterBase.LoadSettingsFromRegistry(typeof(Settings), Global.registryPath);
        }

        private static void Set<T>(ref T field, T value, string name)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            var old = field;
            field = value;
            Changed(name, old, value);
        }

        private static void Changed(string name, object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue)) return;
            SettingChanged?.Invoke(null, new SettingsChangedEventArgs(name, oldValue, newValue));
        }
    }
}
