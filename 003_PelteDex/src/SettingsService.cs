using Microsoft.Win32;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Real implementation of settings service using local PC (Windows Registry)
/// Enhanced with comprehensive logging for diagnostics
/// </summary>
internal sealed class SettingsService : ISettingsService
{
    private const string REGISTRY_NAMESPACE = @"Software\Axis\AddinRevit\AxisBrowser";
    private const string REGISTRY_FAVORITES_NAME = "FavoriteProducts";
    private const string REGISTRY_SETTINGS_PATH = REGISTRY_NAMESPACE + @"\Settings";
    private const string REGISTRY_SETTING_DEFAULT_SYSTEM = "DefaultSystem";
    private const string REGISTRY_SETTING_LOCAL_FOLDER = "LocalFolder";

    private readonly ILogger _logger;
    private readonly IFileService _fileService;

    /// <summary>
    /// Initializes the settings service with logging and file service.
    /// </summary>
    /// <param name="logger">Logger service</param>
    /// <param name="fileService">File service for Revit paths</param>
    internal SettingsService(ILogger logger, IFileService fileService)
    {
        // Both dependencies are required up front, so later calls can log without null checks.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
    }

    #region ISettingsService Implementation

    public List<string> GetFavoriteProducts()
    {
        return ReadFavoriteProducts();
    }

    public void SaveFavoriteProduct(string productPath)
    {
        AddFavoriteProduct(productPath);
    }

    public void RemoveFavoriteProduct(string productPath)
    {
        DeleteFavoriteProduct(productPath);
    }

    /// <summary>
    /// Settings are not cached, so loading only logs the current values. Each getter reads the
    /// registry every time.
    /// </summary>
    public void LoadSettings()
    {
        LogSettingsSummary();
    }

    /// <summary>
    /// Every setter writes straight to the registry, so this only logs.
    /// </summary>
    public void SaveSettings()
    {
        LogSettingsSaved();
    }

    public object GetRegistryValue(string keyPath, string valueName)
    {
        return ReadRegistryValue(keyPath, valueName);
    }

    public void SetRegistryValue(string keyPath, string valueName, object value)
    {
        WriteRegistryValue(keyPath, valueName, value);
    }

    public string GetDefaultSystem()
    {
        return ReadDefaultSystem();
    }

    public void SetDefaultSystem(string systemName)
    {
        WriteDefaultSystem(systemName);
    }

    public string GetLocalFolder()
    {
        return ReadLocalFolder();
    }

    public void SetLocalFolder(string folderPath)
    {
        // This creates the folder on disk before storing its path.
        EnsureLocalFolder(folderPath);
    }

    #endregion

    /// <summary>
    /// Reads favorite products from Windows Registry (HKEY_CURRENT_USER\Software\Axis\AddinRevit\AxisBrowser\FavoriteProducts).
    /// Each value of that subkey holds one favorite.
    /// </summary>
    /// <returns>List of favorite product paths</returns>
    internal List<string> ReadFavoriteProducts()
    {
        List<string> favorites = new List<string>();
        try
        {
            _logger.Debug("Reading favorite products from Registry");
            
            // The favorites live in a subkey of the add-in's key
            using RegistryKey favoriteKey = Registry.CurrentUser.OpenSubKey(REGISTRY_NAMESPACE);
            if (favoriteKey is null)
            {
                _logger.Info($"Registry key does not exist: {REGISTRY_NAMESPACE}");
                return favorites;
            }

            // Read all values as favorites
            using RegistryKey productsKey = favoriteKey.OpenSubKey(REGISTRY_FAVORITES_NAME);
            if (productsKey is null)
            {
                _logger.Info($"Registry key does not exist: {REGISTRY_FAVORITES_NAME}");
                return favorites;
            }
            
            string[] valueNames = productsKey.GetValueNames();
            // The order follows the registry's value enumeration, not insertion order, so callers
            // should not rely on the favourites list being ordered.
            foreach (string valueName in valueNames)
            {
                object value = productsKey.GetValue(valueName);
                // Add only values that exist and are not null or empty
                if (value is not null && !string.IsNullOrEmpty(value.ToString()))
                {
                    favorites.Add(value.ToString());
                }
            }
            
            _logger.Info($"Read {favorites.Count} favorite products from Registry");
        }
        catch (Exception ex)
        {
            // On failure, the favourites read so far are returned, not an empty list, because the
            // catch falls through to the return below.
            _logger.Error($"Error reading favorite products from Registry: {REGISTRY_NAMESPACE}", ex);
        }
        return favorites;
    }

    /// <summary>
    /// Adds a product path to favorites using timestamp-based value names.
    /// Creates the key structure as needed.
    /// </summary>
    /// <param name="productPath">Product path to add to favorites</param>
    internal void AddFavoriteProduct(string productPath)
    {
        if (string.IsNullOrEmpty(productPath))
        {
            _logger.Warning("Attempted to save null or empty product path to favorites");
            return;
        }

        try
        {
            _logger.Debug($"Saving favorite product: {productPath}");
            
            // Create or open HKEY_CURRENT_USER\Software\Axis\AddinRevit\AxisBrowser
            using RegistryKey addinRevitKey = Registry.CurrentUser.CreateSubKey(REGISTRY_NAMESPACE);
            using RegistryKey favoriteKey = addinRevitKey.CreateSubKey(REGISTRY_FAVORITES_NAME);
            
            // HKEY_CURRENT_USER\Software\Axis\AddinRevit\AxisBrowser\FavoriteProducts
            // Write with a value name generated from the timestamp
            string valueName = $"Product_{DateTime.Now.Ticks}"; // Create unique value name
            // Each call writes a new value named from the local clock ticks, so adding the same
            // path twice stores two entries and reads return it twice. Two calls within one tick
            // share a name, and the second overwrites the first.
            favoriteKey.SetValue(valueName, productPath); // Set value with the product path
            _logger.Info($"Saved favorite product: {productPath}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error saving favorite product to Registry: {productPath}", ex);
        }
    }

    /// <summary>
    /// Removes a product path from favorites by scanning values for exact match.
    /// Handles cases where the product path doesn't exist in registry.
    /// </summary>
    /// <param name="productPath">Product path to remove from favorites</param>
    internal void DeleteFavoriteProduct(string productPath)
    {
        if (string.IsNullOrEmpty(productPath))
        {
            _logger.Warning("Attempted to remove null or empty product path from favorites");
            return;
        }

        try
        {
            _logger.Debug($"Removing favorite product: {productPath}");
            
            // Find and remove the value containing the product path
            using RegistryKey addinRevitKey = Registry.CurrentUser.OpenSubKey(REGISTRY_NAMESPACE, true);
            if (addinRevitKey is null)
            {
                _logger.Info($"Registry namespace does not exist: {REGISTRY_NAMESPACE}");
                return;
            }
            
            using RegistryKey favoriteKey = addinRevitKey.OpenSubKey(REGISTRY_FAVORITES_NAME, true);
            if (favoriteKey is null)
            {
                _logger.Info($"Registry key does not exist: {REGISTRY_FAVORITES_NAME}");
                return;
            }
            
            string[] valueNames = favoriteKey.GetValueNames();
            foreach (string valueName in valueNames)
            {
                object value = favoriteKey.GetValue(valueName);
                // Matching is an exact, case-sensitive string compare against each value's text.
                // Only the first match is deleted, so a path saved twice needs one removal per
                // copy.
                if (value is not null && value.ToString() == productPath)
                {
                    favoriteKey.DeleteValue(valueName);
                    _logger.Info($"Removed favorite product: {productPath}");
                    // Returning here stops the scan after one deletion. The order in which the
                    // registry lists value names decides which duplicate goes.
                    return;
                }
            }

            _logger.Info($"Favorite product not found: {productPath}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error removing favorite product from Registry: {productPath}", ex);
        }
    }

    /// <summary>
    /// Logs the current settings. Settings are read on-demand from registry.
    /// </summary>
    internal void LogSettingsSummary()
    {
        try
        {
            // This calls two readers that catch their own errors, so this catch runs only if
            // logging itself throws.
            _logger.Info("Settings are read on-demand from registry");
            string defaultSystem = ReadDefaultSystem();
            string localFolder = ReadLocalFolder();
            _logger.Info($"Default system: {defaultSystem}, Local folder: {localFolder}");
        }
        catch (Exception ex)
        {
            _logger.Error("Error reading settings from registry", ex);
        }
    }

    /// <summary>
    /// Logs the save request. Settings are written on-demand to registry.
    /// </summary>
    internal void LogSettingsSaved()
    {
        try
        {
            _logger.Info("Settings are written on-demand to registry");
            _logger.Info("Settings saved successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("Error saving settings to registry", ex);
        }
    }

    /// <summary>
    /// Reads a specific value from registry with validation and error handling.
    /// </summary>
    /// <param name="keyPath">Registry key path</param>
    /// <param name="valueName">Value name to read</param>
    /// <returns>Registry value or null if not found</returns>
    internal object ReadRegistryValue(string keyPath, string valueName)
    {
        if (string.IsNullOrEmpty(keyPath) || string.IsNullOrEmpty(valueName))
        {
            _logger.Warning("Attempted to read registry with null or empty key path or value name");
            return null;
        }

        try
        {
            _logger.Debug($"Reading registry value: {keyPath}\\{valueName}");
            using RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath);
            if (key is null)
            {
                _logger.Debug($"Registry key does not exist: {keyPath}");
                return null;
            }
            
            object value = key.GetValue(valueName);
            _logger.Debug($"Read registry value: {value}");
            return value;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error reading registry value: {keyPath}\\{valueName}", ex);
            return null;
        }
    }

    /// <summary>
    /// Writes a specific value to registry with validation and error handling.
    /// </summary>
    /// <param name="keyPath">Registry key path</param>
    /// <param name="valueName">Value name to write</param>
    /// <param name="value">Value to write</param>
    internal void WriteRegistryValue(string keyPath, string valueName, object value)
    {
        if (string.IsNullOrEmpty(keyPath) || string.IsNullOrEmpty(valueName))
        {
            _logger.Warning("Attempted to write registry with null or empty key path or value name");
            return;
        }

        try
        {
            _logger.Debug($"Writing registry value: {keyPath}\\{valueName} = {value}");
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath);
            // A null value makes SetValue throw, which is logged here and not passed to the
            // caller.
            key.SetValue(valueName, value);
            _logger.Info($"Saved registry value: {keyPath}\\{valueName}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error writing registry value: {keyPath}\\{valueName}", ex);
        }
    }

    /// <summary>
    /// Reads default BIM system setting from registry.
    /// Returns None if no value is found.
    /// </summary>
    /// <returns>Default system or 'None' if not set</returns>
    internal string ReadDefaultSystem()
    {
        try
        {
            _logger.Debug("Reading default system from registry");
            
            object defaultSystem = ReadRegistryValue(REGISTRY_SETTINGS_PATH, REGISTRY_SETTING_DEFAULT_SYSTEM);
            // Any stored value, including an empty string, is returned as its text. "None" is used
            // only when the value or key is missing, or when the read failed.
            string systemName = defaultSystem?.ToString() ?? "None";
            
            _logger.Debug($"Read default system from registry: {systemName}");
            return systemName;
        }
        catch (Exception ex)
        {
            _logger.Error("Error reading default system from registry", ex);
            return "None";
        }
    }

    /// <summary>
    /// Sets default BIM system setting in registry.
    /// Validates that system name is one of the known systems or None.
    /// </summary>
    /// <param name="systemName">Default system name to save</param>
    internal void WriteDefaultSystem(string systemName)
    {
        if (string.IsNullOrEmpty(systemName))
        {
            _logger.Warning("Attempted to save null or empty default system name");
            return;
        }

        try
        {
            _logger.Debug($"Saving default system to registry: {systemName}");
            
            // Validate that system name is one of the expected systems
            var validSystems = new[] { "GN26", "L21", "None", "L22" };
            // Contains is case-sensitive, so a lower-case form of a listed name is not accepted.
            // An unknown name is stored as "None" rather than rejected, so the call always writes
            // something once the name is non-empty.
            if (!validSystems.Contains(systemName))
            {
                _logger.Warning($"Invalid system name '{systemName}', setting to None");
                systemName = "None";
            }
            
            // WriteRegistryValue logs and swallows its own errors, so the Info line below is
            // logged even when the write failed, and this catch is not reached for registry
            // errors.
            WriteRegistryValue(REGISTRY_SETTINGS_PATH, REGISTRY_SETTING_DEFAULT_SYSTEM, systemName);
            _logger.Info($"Saved default system to registry: {systemName}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error saving default system to registry: {systemName}", ex);
        }
    }

    /// <summary>
    /// Reads local folder setting with fallback to default Documents\AxisRevitAddin if not set.
    /// </summary>
    /// <returns>Local folder path or default Documents\AxisRevitAddin</returns>
    internal string ReadLocalFolder()
    {
        try
        {
            _logger.Debug("Reading local folder from registry");
            
            object value = ReadRegistryValue(REGISTRY_SETTINGS_PATH, REGISTRY_SETTING_LOCAL_FOLDER);
            string localFolder = value?.ToString();
            // An empty stored string counts as unset, so the Documents default is used. The
            // default folder is returned but never created or written back here.
            if (string.IsNullOrEmpty(localFolder))
            {
                localFolder = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "AxisRevitAddin");
                _logger.Info($"No local folder setting found, using default: {localFolder}");
            }

            _logger.Debug($"Read local folder from registry: {localFolder}");
            return localFolder;
        }
        catch (Exception ex)
        {
            _logger.Error("Error reading local folder from registry", ex);
            return System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "AxisRevitAddin");
        }
    }

    /// <summary>
    /// Sets local folder setting in registry with auto-creation of the folder.
    /// </summary>
    /// <param name="folderPath">Local folder path to save</param>
    internal void EnsureLocalFolder(string folderPath)
    {
        if (string.IsNullOrEmpty(folderPath))
        {
            _logger.Warning("Attempted to save null or empty local folder path");
            return;
        }

        try
        {
            _logger.Debug($"Saving local folder to registry: {folderPath}");
            
            // Validate that path exists, create if necessary
            if (!System.IO.Directory.Exists(folderPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                    _logger.Info($"Local folder directory created: {folderPath}");
                }
                catch (Exception ex)
                {
                    _logger.Error($"Failed to create local folder directory: {folderPath}", ex);
                    // The early return skips the registry write, so the previous folder setting
                    // stays in place.
                    return;
                }
            }
            
            // Existence is checked only at save time. A folder deleted later is still returned by
            // ReadLocalFolder and flagged by ValidateSettings.
            WriteRegistryValue(REGISTRY_SETTINGS_PATH, REGISTRY_SETTING_LOCAL_FOLDER, folderPath);
            _logger.Info($"Saved local folder to registry: {folderPath}");
        }
        catch (Exception ex)
        {
            _logger.Error($"Error saving local folder to registry: {folderPath}", ex);
        }
    }

    /// <summary>
    /// Checks if a product exists in favorites by scanning all registry values.
    /// </summary>
    /// <param name="productPath">Product path to check</param>
    /// <returns>True if product is in favorites, false otherwise</returns>
    internal bool FavoriteProductExists(string productPath)
    {
        if (string.IsNullOrEmpty(productPath))
        {
            return false;
        }

        try
        {
            // This reuses ReadFavoriteProducts, which already logs and swallows registry errors. A
            // read failure therefore returns false here instead of reaching this catch.
            var favorites = ReadFavoriteProducts();
            return favorites.Contains(productPath);
        }
        catch (Exception ex)
        {
            _logger.Error($"Error checking favorite status: {productPath}", ex);
            return false;
        }
    }

    /// <summary>
    /// Reads a setting value from registry with type conversion support.
    /// </summary>
    /// <typeparam name="T">Expected return type</typeparam>
    /// <param name="valueName">Value name to read</param>
    /// <param name="defaultValue">Value returned when the setting is missing or cannot be converted</param>
    /// <returns>Registry value converted to requested type</returns>
    internal T ReadRegistryValueAs<T>(string valueName, T defaultValue)
    {
        if (string.IsNullOrEmpty(valueName))
        {
            _logger.Warning("Attempted to read setting with null or empty value name");
            return defaultValue;
        }

        try
        {
            object value = ReadRegistryValue(REGISTRY_SETTINGS_PATH, valueName);
            if (value == null)
                return defaultValue;

            // Basic type conversion
            if (typeof(T) == typeof(string))
                return (T)(object)value.ToString();
            else if (typeof(T) == typeof(int))
                return (T)(object)Convert.ToInt32(value);
            else if (typeof(T) == typeof(bool))
                return (T)(object)Convert.ToBoolean(value);
            else if (typeof(T) == typeof(double))
                return (T)(object)Convert.ToDouble(value);
            else
                return defaultValue;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error reading setting {valueName}", ex);
            return defaultValue;
        }
    }

    /// <summary>
    /// Writes a setting value to registry with validation.
    /// </summary>
    /// <param name="valueName">Value name to write</param>
    /// <param name="value">Value to write</param>
    /// <returns>True if write was successful, false otherwise</returns>
    internal bool TrySetRegistryValue<T>(string valueName, T value)
    {
        if (string.IsNullOrEmpty(valueName))
        {
            _logger.Warning("Attempted to write setting with null or empty value name");
            return false;
        }

        try
        {
            _logger.Debug($"Writing setting: {valueName} = {value}");
            // WriteRegistryValue catches its own exceptions, so this returns true whenever
            // valueName is non-empty, even if nothing was stored.
            WriteRegistryValue(REGISTRY_SETTINGS_PATH, valueName, value);
            _logger.Info($"Setting saved: {valueName}");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error writing setting {valueName}", ex);
            return false;
        }
    }

    /// <summary>
    /// Export registry settings to a file for backup/transfer purposes.
    /// </summary>
    /// <param name="filePath">Full path of the file to export settings to</param>
    /// <returns>True if export was successful, false otherwise</returns>
    internal bool ExportSettingsToFile(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            _logger.Warning("Attempted to export to null or empty file path");
            return false;
        }

        try
        {
            _logger.Info($"Exporting registry settings to: {filePath}");
            
            // Read settings
            var settings = ReadAllRegistrySettings();
            
            // Read favorites
            var favorites = ReadFavoriteProducts();

            var builder = new StringBuilder();
            builder.AppendLine("{");
            // The "o" round-trip format writes UTC with a trailing Z, so the stamp is independent
            // of the machine's time zone.
            builder.AppendLine($"  \"exportedAt\": \"{DateTime.UtcNow:o}\",");
            builder.AppendLine("  \"settings\": {");
            var settingList = settings.ToList();
            for (int i = 0; i < settingList.Count; i++)
            {
                var setting = settingList[i];
                // The comma goes after every entry except the last. With three settings, indices 0
                // and 1 get "," and index 2 gets none. With zero settings the object is written
                // empty.
                string separator = i < settingList.Count - 1 ? "," : string.Empty;
                // Keys and values are JSON-escaped before being written between quotes, so quotes
                // and backslashes, such as those in a Windows folder path, stay valid JSON.
                builder.AppendLine($"    \"{EscapeJson(setting.Key)}\": \"{EscapeJson(setting.Value?.ToString())}\"{separator}");
            }
            builder.AppendLine("  },");
            builder.AppendLine("  \"favorites\": [");
            for (int i = 0; i < favorites.Count; i++)
            {
                string separator = i < favorites.Count - 1 ? "," : string.Empty;
                builder.AppendLine($"    \"{EscapeJson(favorites[i])}\"{separator}");
            }
            builder.AppendLine("  ]");
            builder.AppendLine("}");

            string directory = System.IO.Path.GetDirectoryName(filePath);
            // GetDirectoryName returns empty for a bare file name, which means the current
            // directory. In that case nothing is created and the write goes there.
            if (!string.IsNullOrEmpty(directory) && !System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            // WriteAllText replaces an existing file at this path without asking.
            System.IO.File.WriteAllText(filePath, builder.ToString());
            // settings.Count counts only non-null values from the Settings key, matching the
            // entries written above.
            _logger.Info($"Successfully exported {settings.Count} settings and {favorites.Count} favorite products to file");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"Error exporting registry settings to {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// Validates registry settings for consistency and proper values.
    /// </summary>
    /// <returns>True if all settings are valid, false otherwise</returns>
    internal bool ValidateSettings()
    {
        try
        {
            _logger.Info("Validating registry settings");
            
            bool isValid = true;
            
            // Validate Settings
            var settings = ReadAllRegistrySettings();
            foreach (var setting in settings)
            {
                try
                {
                    // Key names are compared case-insensitively here, although the registry names
                    // are written as "LocalFolder" and "DefaultSystem". Any other setting name is
                    // not validated and does not affect the result.
                    switch (setting.Key.ToLower())
                    {
                        case "localfolder":
                            // An empty folder value is treated as valid, since ReadLocalFolder
                            // falls back to the Documents default in that case.
                            if (!string.IsNullOrEmpty(setting.Value?.ToString()) && !System.IO.Directory.Exists(setting.Value.ToString()))
                            {
                                _logger.Warning($"Local folder does not exist: {setting.Value}");
                                isValid = false;
                            }
                            break;
                        case "defaultsystem":
                            // This is the same list and case-sensitive comparison as
                            // WriteDefaultSystem. A value written through SetRegistryValue or
                            // TrySetRegistryValue bypasses that check and is caught only here.
                            if (setting.Value != null && !new[] { "GN26", "L21", "None", "L22" }.Contains(setting.Value.ToString()))
                            {
                                _logger.Warning($"Invalid system in registry: {setting.Value}");
                                isValid = false;
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one setting is recorded as invalid and validation continues
                    // with the rest. It is a warning, not an error.
                    _logger.Warning($"Error validating setting {setting.Key}: {ex.Message}");
                    isValid = false;
                }
            }
            
            // Validate Favorites
            var favorites = ReadFavoriteProducts();
            foreach (var favorite in favorites)
            {
                if (string.IsNullOrEmpty(favorite))
                {
                    _logger.Warning("Found null or empty favorite in registry");
                    isValid = false;
                }
            }
            
            _logger.Info($"Registry settings validation completed. Valid: {isValid}");
            return isValid;
        }
        catch (Exception ex)
        {
            _logger.Error("Error validating registry settings", ex);
            return false;
        }
    }

    /// <summary>
    /// Clears all registry settings stored in the namespace.
    /// </summary>
    internal void ResetSettings()
    {
        try
        {
            _logger.Info("Clearing all registry settings");
            
            using var addinRevitKey = Registry.CurrentUser.OpenSubKey(REGISTRY_NAMESPACE, true);
            // A missing namespace key is not an error, and the method still logs success. The
            // namespace key itself is kept; only its two subkeys are removed.
            if (addinRevitKey != null)
            {
                // Delete the favorites subkey and its contents
                try
                {
                    // DeleteSubKeyTree throws ArgumentException when the subkey is absent. It is
                    // caught so that a missing favourites key does not prevent the Settings key
                    // from being deleted.
                    addinRevitKey.DeleteSubKeyTree(REGISTRY_FAVORITES_NAME);
                    _logger.Info("Deleted FavoriteProducts registry key tree");
                }
                catch (ArgumentException)
                {
                    _logger.Info("FavoriteProducts registry key does not exist");
                }
                
                // Delete Settings subkey and its contents
                try
                {
                    // The literal "Settings" must stay equal to the last segment of
                    // REGISTRY_SETTINGS_PATH, or reset and export would miss the stored settings.
                    addinRevitKey.DeleteSubKeyTree("Settings");
                    _logger.Info("Deleted Settings registry key tree");
                }
                catch (ArgumentException)
                {
                    _logger.Info("Settings registry key does not exist");
                }
            }
            
            _logger.Info("Registry settings cleared successfully");
        }
        catch (Exception ex)
        {
            _logger.Error("Error clearing registry settings", ex);
        }
    }

    /// <summary>
    /// Reads all registry settings with their names for export.
    /// </summary>
    /// <returns>Dictionary of registry values with setting names</returns>
    internal IDictionary<string, object> ReadAllRegistrySettings()
    {
        var settings = new Dictionary<string, object>();
        
        try
        {
            _logger.Debug("Reading all registry settings with values");
            
            using var addinRevitKey = Registry.CurrentUser.OpenSubKey(REGISTRY_NAMESPACE);
            if (addinRevitKey == null)
            {
                _logger.Debug($"Registry namespace does not exist: {REGISTRY_NAMESPACE}");
                return settings;
            }

            // Read Settings subkey
            using var settingsKey = addinRevitKey.OpenSubKey("Settings");
            if (settingsKey == null)
            {
                _logger.Debug("Settings registry key does not exist");
                return settings;
            }

            var valueNames = settingsKey.GetValueNames();
            foreach (var valueName in valueNames)
            {
                var value = settingsKey.GetValue(valueName);
                if (value != null)
                {
                    // Null values are skipped, so the dictionary holds only the names that
                    // actually carry data. The indexer overwrites rather than throwing, although
                    // registry value names are already unique within a key.
                    settings[valueName] = value;
                }
            }
            
            _logger.Info($"Read {settings.Count} registry settings with values");
        }
        catch (Exception ex)
        {
            _logger.Error("Error reading registry settings with values", ex);
        }
        
        // The dictionary holds whatever was read before a failure, and is empty if nothing was
        // read. Callers cannot tell a partial read from a complete one.
        return settings;
    }

    /// <summary>
    /// Escapes text for use inside a JSON string literal.
    /// </summary>
    private static string EscapeJson(string text)
    {
        if (text == null)
            return string.Empty;

        var sb = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            switch (c)
            {
                case '\\': sb.Append("\\\\"); break;
                case '"': sb.Append("\\\""); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < 0x20)
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else
                        sb.Append(c);
                    break;
            }
        }
        return sb.ToString();
    }
}
