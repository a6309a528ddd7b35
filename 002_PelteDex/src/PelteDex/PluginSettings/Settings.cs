using System;
using System.Collections.Generic;

namespace PelteDex.PluginSettings
{
    /// <summary>
    /// The plug-in's global settings. All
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
        private static bool _offlineMode = false;
        private static bool _sdAsdsExportMaps = false;
        private static bool _sdAsdsImportMaps = false;

        /// <summary>
        /// Name and caption of the site designer settings page (SiteDesignerSettingsView); the other
        /// copies of the page name it so.
        /// </summary>
        public const string SD_ADSS_SETTINGS_TITLE = "SiteDesignerSettingsView";
        public const string SD_ADSS_SETTINGS_NAME = "Site Designer Settings";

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
        /// Whether the ASDS export and import take the site designer maps along (the site designer
        /// settings page).
        /// </summary>
        public static bool SDAsdsExportMaps
        {
            get => _sdAsdsExportMaps;
            set => Set(ref _sdAsdsExportMaps, value, nameof(SDAsdsExportMaps));
        }

        public static bool SDAsdsImportMaps
        {
            get => _sdAsdsImportMaps;
            set => Set(ref _sdAsdsImportMaps, value, nameof(SDAsdsImportMaps));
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
        /// Whether the add-in works offline (the product selector's offline toggle); the site designer
        /// commands are then disabled.
        /// </summary>
        public static bool OfflineMode
        {
            get => _offlineMode;
            set => Set(ref _offlineMode, value, nameof(OfflineMode));
        }

        /// <summary>
        /// Whether field-of-view cones are cut in 3D views (xtraFormSettings; kept in RenraBex.Settings,
        /// which the drawing reads).
        /// </summary>
        public static bool CutFOVin3dView
        {
            get => PelteDex.RenraBex.Settings.CutFOVin3dView;
            set
            {
                var old = PelteDex.RenraBex.Settings.CutFOVin3dView;
                PelteDex.RenraBex.Settings.CutFOVin3dView = value;
                Changed(nameof(CutFOVin3dView), old, value);
            }
        }

        /// <summary>
        /// The collision categories (xtraFormCategorySelector), kept in RenraBex.Settings.
        /// </summary>
        public static string CollisionCategories
        {
            get => PelteDex.RenraBex.Settings.CollisionCategories;
            set
            {
                var old = PelteDex.RenraBex.Settings.CollisionCategories;
                PelteDex.RenraBex.Settings.CollisionCategories = value;
                Changed(nameof(CollisionCategories), old, value);
            }
        }

        public static string CollisionCategoriesSubZones
        {
            get => PelteDex.RenraBex.Settings.CollisionCategoriesSubZones;
            set
            {
                var old = PelteDex.RenraBex.Settings.CollisionCategoriesSubZones;
                PelteDex.RenraBex.Settings.CollisionCategoriesSubZones = value;
                Changed(nameof(CollisionCategoriesSubZones), old, value);
            }
        }

        public static List<long> GetCollisionCategoriesList() => PelteDex.RenraBex.Settings.GetCollisionCategoriesList();
        public static List<long> GetCollisionCategoriesSubZonesList() => PelteDex.RenraBex.Settings.GetCollisionCategoriesSubZonesList();

        public static void SetCollisionCategoriesList(List<long> categoriesList)
        {
            var old = CollisionCategories;
            PelteDex.RenraBex.Settings.SetCollisionCategoriesList(categoriesList);
            Changed(nameof(CollisionCategories), old, CollisionCategories);
        }

        public static void SetCollisionCategoriesSubZonesList(List<long> categoriesList)
        {
            var old = CollisionCategoriesSubZones;
            PelteDex.RenraBex.Settings.SetCollisionCategoriesSubZonesList(categoriesList);
            Changed(nameof(CollisionCategoriesSubZones), old, CollisionCategoriesSubZones);
        }

        /// <summary>
        /// The local folders of the Azure content, its images and installs (frmAzureContentSettings),
        /// kept in RenraBex.Settings.
        /// </summary>
        public static string LocalAzureContentFolder
        {
            get => PelteDex.RenraBex.Settings.LocalAzureContentFolder;
            set
            {
                var old = PelteDex.RenraBex.Settings.LocalAzureContentFolder;
                PelteDex.RenraBex.Settings.LocalAzureContentFolder = value;
                Changed(nameof(LocalAzureContentFolder), old, value);
            }
        }

        public static string LocalAzureImagesFolder
        {
            get => PelteDex.RenraBex.Settings.LocalAzureImagesFolder;
            set
            {
                var old = PelteDex.RenraBex.Settings.LocalAzureImagesFolder;
                PelteDex.RenraBex.Settings.LocalAzureImagesFolder = value;
                Changed(nameof(LocalAzureImagesFolder), old, value);
            }
        }

        public static string LocalAzureInstallsFolder
        {
            get => PelteDex.RenraBex.Settings.LocalAzureInstallsFolder;
            set
            {
                var old = PelteDex.RenraBex.Settings.LocalAzureInstallsFolder;
                PelteDex.RenraBex.Settings.LocalAzureInstallsFolder = value;
                Changed(nameof(LocalAzureInstallsFolder), old, value);
            }
        }

        private static string _sourceOfTruthFolder = string.Empty;

        /// <summary>
        /// The folder frmAzureContentSettings compares the Azure content with.
        /// </summary>
        public static string SourceOfTruthFolder
        {
            get => _sourceOfTruthFolder;
            set => Set(ref _sourceOfTruthFolder, value, nameof(SourceOfTruthFolder));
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
