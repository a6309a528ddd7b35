/*
 * Stores per-user settings and a list of favorite product ids in the HKEY_CURRENT_USER registry
 * hive, and logs each step through the injected logger. Each public interface method forwards to
 * one internal method. That method does its registry work inside a try/catch, so most failures are
 * logged and turned into a fallback result instead of being thrown. Scalar settings go through
 * ReadRegistryValue and WriteRegistryValue with a subkey path and a value name. ReadDefaultSystem,
 * ReadLocalFolder and the generic As helpers add defaults and type conversion on top of those two.
 * Favorites are values under one subkey of a root key, and export, validation and reset work on
 * that subkey and on a sibling settings subkey under the same root.
 */
using System.Linq;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using Microsoft.Win32;

internal sealed class SettingsService : ISettingsService
{
    /// <summary>
    /// Receives every diagnostic message; errors in this class are reported here instead of being
    /// passed to callers.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IFileService _fileService;
    /// <summary>
    /// Both dependencies are required. A null argument throws ArgumentNullException during
    /// construction, so later methods use the fields without null checks.
    /// </summary>
    internal SettingsService(global::PelteDex.RenraBex.RenraBex.Core.Utils.ILogger logger, global::PelteDex.RenraBex.RenraBex.Interfaces.Services.IFileService fileService)
    {
        _logger = logger ?? throw new global::System.ArgumentNullException(StringTable.bwk(-1962595023));
        _fileService = fileService ?? throw new global::System.ArgumentNullException(StringTable.bwk(-1962595058));
    }
    /// <summary>
    /// Does not return null in practice, because ReadFavoriteProducts returns an empty or partial
    /// list when a key is missing or an error occurs.
    /// </summary>
    public global::System.Collections.Generic.List<string>? GetFavoriteProducts()
    {
        global::System.Collections.Generic.List<string>? favorites = ReadFavoriteProducts();
        return favorites;
    }
    public void SaveFavoriteProduct(string productId)
    {
        WriteFavoriteProduct(productId);
    }
    public void RemoveFavoriteProduct(string productId)
    {
        DeleteFavoriteProduct(productId);
    }
    /// <summary>
    /// Only reads the default system and the local folder and logs them. Nothing is cached, so
    /// later getters read the registry again.
    /// </summary>
    public void LoadSettings()
    {
        ApplyLoadedSettings();
    }
    /// <summary>
    /// Writes nothing to the registry. Each setter stores its value as soon as it is called, so
    /// this call only logs.
    /// </summary>
    public void SaveSettings()
    {
        LogSettingsSave();
    }
    public object? GetRegistryValue(string subKeyPath, string valueName)
    {
        object? value = ReadRegistryValue(subKeyPath, valueName);
        return value;
    }
    public void SetRegistryValue(string subKeyPath, string valueName, object? value)
    {
        WriteRegistryValue(subKeyPath, valueName, value);
    }
    public string GetDefaultSystem()
    {
        string defaultSystem = ReadDefaultSystem();
        return defaultSystem;
    }
    public void SetDefaultSystem(string system)
    {
        WriteDefaultSystem(system);
    }
    public string GetLocalFolder()
    {
        string localFolder = ReadLocalFolder();
        return localFolder;
    }
    public void SetLocalFolder(string folder)
    {
        WriteLocalFolder(folder);
    }
    /// <summary>
    /// Opens the root key read-only, then the favorites subkey, and collects the string form of
    /// each value whose text is non-empty; value names are ignored. Because the list is created
    /// outside the try, a missing key returns it empty and an exception partway through returns the
    /// items gathered so far.
    /// </summary>
    internal global::System.Collections.Generic.List<string> ReadFavoriteProducts()
    {
        var favorites = new global::System.Collections.Generic.List<string>();
        try
        {
            _logger.Debug(StringTable.bwk(-1962595045));
            using RegistryKey? rootKey = global::Microsoft.Win32.Registry.CurrentUser.OpenSubKey(StringTable.bwk(-1962594827));
            if (rootKey == null)
            {
                _logger.Info(StringTable.bwk(-1962594898));
                return favorites;
            }
            using (var favoritesKey = rootKey.OpenSubKey(StringTable.bwk(-1962594713)))
            {
                if (favoritesKey == null)
                {
                    _logger.Info(StringTable.bwk(-1962594697));
                    return favorites;
                }
                foreach (string valueName in favoritesKey.GetValueNames())
                {
                    var value = favoritesKey.GetValue(valueName);
                    // Null values and values with empty text are skipped, so the returned list
                    // holds no blank ids.
                    if (value != null && !string.IsNullOrEmpty(value.ToString()))
                    {
                        favorites.Add(value.ToString()!);
                    }
                }
            }
            _logger.Info($"{StringTable.bwk(-1962589507)}{favorites.Count}{StringTable.bwk(-1962594813)}");
            return favorites;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962594588), ex);
            return favorites;
        }
    }
    /// <summary>
    /// Each call stores a new value and does not check for duplicates, so saving the same id twice
    /// stores it twice. Blank ids are ignored with a warning.
    /// </summary>
    internal void WriteFavoriteProduct(string productId)
    {
        try
        {
            if (string.IsNullOrEmpty(productId))
            {
                _logger.Warning(StringTable.bwk(-1962594608));
                return;
            }
            _logger.Debug(StringTable.bwk(-1962594657) + productId);
            // CreateSubKey opens the key if it exists or creates it with write access, so the
            // first save builds the whole path.
            using var rootKey = global::Microsoft.Win32.Registry.CurrentUser.CreateSubKey(StringTable.bwk(-1962594827));
            using (var favoritesKey = rootKey.CreateSubKey(StringTable.bwk(-1962594713)))
            {
                // The value name is a fixed prefix plus the current tick count, which gives each
                // save its own name. Readers go only by the value data, never by the name.
                string valueName = StringTable.bwk(-1962594485) + global::System.DateTime.Now.Ticks;
                favoritesKey.SetValue(valueName, productId);
            }
            _logger.Info(StringTable.bwk(-1962594469) + productId);
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962594505) + productId, ex);
        }
    }
    /// <summary>
    /// Looks for a value whose string form equals productId exactly (ordinal, case-sensitive) and
    /// deletes only the first match before returning. If the id was stored twice, one copy remains.
    /// </summary>
    internal void DeleteFavoriteProduct(string productId)
    {
        try
        {
            if (string.IsNullOrEmpty(productId))
            {
                _logger.Warning(StringTable.bwk(-1962594327));
                return;
            }
            _logger.Debug(StringTable.bwk(-1962594346) + productId);
            using var rootKey = global::Microsoft.Win32.Registry.CurrentUser.OpenSubKey(StringTable.bwk(-1962594827), true);
            if (rootKey == null)
            {
                _logger.Info(StringTable.bwk(-1962594426));
                return;
            }
            // Opened writable because DeleteValue needs write access. An absent subkey returns
            // null and the method ends quietly.
            using (var favoritesKey = rootKey.OpenSubKey(StringTable.bwk(-1962594713), true))
            {
                if (favoritesKey == null)
                {
                    _logger.Info(StringTable.bwk(-1962596283));
                    return;
                }
                foreach (string valueName in favoritesKey.GetValueNames())
                {
                    var value = favoritesKey.GetValue(valueName);
                    if (value != null && value.ToString() == productId)
                    {
                        favoritesKey.DeleteValue(valueName);
                        _logger.Info(StringTable.bwk(-1962596321) + productId);
                        return;
                    }
                }
            }
            // Reached only when no value matched, so nothing was deleted.
            _logger.Info($"{StringTable.bwk(-1962596151)}{productId}");
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962596166) + productId, ex);
        }
    }
    internal void ApplyLoadedSettings()
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962596206));
            var defaultSystem = ReadDefaultSystem();
            var localFolder = ReadLocalFolder();
            _logger.Info($"{StringTable.bwk(-1962595979)}{defaultSystem}{StringTable.bwk(-1962596051)}{localFolder}");
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962596041), ex);
        }
    }
    internal void LogSettingsSave()
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962595860));
            _logger.Info(StringTable.bwk(-1962595902));
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962595908), ex);
        }
    }
    /// <summary>
    /// Reads only from HKEY_CURRENT_USER, so subKeyPath is relative to that hive. It returns null
    /// for blank arguments, a missing key, a missing value or any exception, and callers cannot
    /// tell these cases apart.
    /// </summary>
    internal object? ReadRegistryValue(string subKeyPath, string valueName)
    {
        try
        {
            if (global::System.String.IsNullOrEmpty(subKeyPath) || global::System.String.IsNullOrEmpty(valueName))
            {
                _logger.Warning(StringTable.bwk(-1962595948));
                return null;
            }
            _logger.Debug(StringTable.bwk(-1962595800) + subKeyPath + StringTable.bwk(-1962640350) + valueName);
            using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKeyPath);
            if (key == null)
            {
                _logger.Debug(StringTable.bwk(-1962595831) + subKeyPath);
                return null;
            }
            // GetValue returns null when the value name does not exist under the key.
            var value = key.GetValue(valueName);
            _logger.Debug(StringTable.bwk(-1962595603) + value);
            return value;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962595636) + subKeyPath + StringTable.bwk(-1962640350) + valueName, ex);
            return null;
        }
    }
    /// <summary>
    /// CreateSubKey creates any missing part of subKeyPath, so a write needs no prior setup.
    /// SetValue picks the registry type from the runtime type: an int is stored as a DWORD, a
    /// string as a string, and most other types as their ToString text. Exceptions are logged here
    /// and not rethrown.
    /// </summary>
    internal void WriteRegistryValue(string subKeyPath, string valueName, object? value)
    {
        try
        {
            if (global::System.String.IsNullOrEmpty(subKeyPath) || global::System.String.IsNullOrEmpty(valueName))
            {
                _logger.Warning(StringTable.bwk(-1962595673));
                return;
            }
            _logger.Debug($"{StringTable.bwk(-1962595461)}{subKeyPath}{StringTable.bwk(-1962640350)}{valueName}{StringTable.bwk(-1962590209)}{value}");
            using var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subKeyPath);
            key.SetValue(valueName, value!);
            _logger.Info(StringTable.bwk(-1962595516) + subKeyPath + StringTable.bwk(-1962640350) + valueName);
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962595524) + subKeyPath + StringTable.bwk(-1962640350) + valueName, ex);
        }
    }
    /// <summary>
    /// Uses the fallback string table entry both when the value is null and when an exception
    /// occurs. Only null is replaced, so a stored empty string is returned as it is, unlike in
    /// ReadLocalFolder, which also replaces empty text.
    /// </summary>
    internal string ReadDefaultSystem()
    {
        try
        {
            _logger.Debug(StringTable.bwk(-1962595561));
            var value = ReadRegistryValue(StringTable.bwk(-1962595382), StringTable.bwk(-1962595398));
            string? defaultSystem = null;
            if (value is not null)
            {
                defaultSystem = value.ToString();
            }
            defaultSystem ??= StringTable.bwk(-1962575536);
            _logger.Debug(StringTable.bwk(-1962595442) + defaultSystem);
            return defaultSystem;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962601361), ex);
            return StringTable.bwk(-1962575536);
        }
    }
    /// <summary>
    /// Blank input is ignored and nothing is written. A value outside the four accepted entries is
    /// still written, but replaced by the same fallback that ReadDefaultSystem returns.
    /// </summary>
    internal void WriteDefaultSystem(string system)
    {
        try
        {
            if (global::System.String.IsNullOrEmpty(system))
            {
                _logger.Warning(StringTable.bwk(-1962601404));
                return;
            }
            _logger.Debug(StringTable.bwk(-1962601469) + system);
            // Enumerable.Contains uses exact, case-sensitive string equality, so a name that
            // differs only in letter case counts as unknown.
            string[] validSystems = { StringTable.bwk(-1962639652), StringTable.bwk(-1962593868), StringTable.bwk(-1962575536), StringTable.bwk(-1962590669) };
            if (!validSystems.Contains(system))
            {
                _logger.Warning($"{StringTable.bwk(-1962601236)}{system}{StringTable.bwk(-1962601265)}");
                system = StringTable.bwk(-1962575536);
            }
            WriteRegistryValue(StringTable.bwk(-1962595382), StringTable.bwk(-1962595398), system);
            _logger.Info(StringTable.bwk(-1962601300) + system);
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962601340) + system, ex);
        }
    }
    /// <summary>
    /// Reads from the same subkey path as ReadDefaultSystem, under its own value name. A null or
    /// empty stored value, or any exception, yields the Documents folder combined with a fixed
    /// folder name; that path is only computed here, never created.
    /// </summary>
    internal string ReadLocalFolder()
    {
        try
        {
            _logger.Debug(StringTable.bwk(-1962601089));
            var value = ReadRegistryValue(StringTable.bwk(-1962595382), StringTable.bwk(-1962601124));
            string? localFolder = null;
            if (value is not null)
            {
                localFolder = value.ToString();
            }
            if (string.IsNullOrEmpty(localFolder))
            {
                localFolder = global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.MyDocuments), StringTable.bwk(-1962601182));
                _logger.Info(StringTable.bwk(-1962601207) + localFolder);
            }
            _logger.Debug(StringTable.bwk(-1962600987) + localFolder);
            return localFolder;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962601024), ex);
            return global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.MyDocuments), StringTable.bwk(-1962601182));
        }
    }
    /// <summary>
    /// Creates the folder first if it is absent and only then stores it. If creation fails, the
    /// inner catch returns before the registry write, so a folder that could not be created is not
    /// stored.
    /// </summary>
    internal void WriteLocalFolder(string folder)
    {
        try
        {
            if (global::System.String.IsNullOrEmpty(folder))
            {
                _logger.Warning(StringTable.bwk(-1962601025));
                return;
            }
            _logger.Debug(StringTable.bwk(-1962600862) + folder);
            if (!global::System.IO.Directory.Exists(folder))
            {
                try
                {
                    global::System.IO.Directory.CreateDirectory(folder);
                    _logger.Info(StringTable.bwk(-1962600883) + folder);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Error(StringTable.bwk(-1962600922) + folder, ex);
                    return;
                }
            }
            WriteRegistryValue(StringTable.bwk(-1962595382), StringTable.bwk(-1962601124), folder);
            _logger.Info(StringTable.bwk(-1962600943) + folder);
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962600757) + folder, ex);
        }
    }
    /// <summary>
    /// Reads the whole list on every call and matches exactly and case-sensitively through
    /// List.Contains. Blank ids and errors both return false.
    /// </summary>
    internal bool HasFavoriteProduct(string productId)
    {
        try
        {
            if (global::System.String.IsNullOrEmpty(productId))
            {
                return false;
            }
            var favorites = ReadFavoriteProducts();
            return favorites.Contains(productId);
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962600792) + productId, ex);
            return false;
        }
    }
    /// <summary>
    /// Reads valueName under the settings path shared with ReadDefaultSystem and converts it to
    /// string, int, bool or double. Any other T, a missing value or a failed conversion returns
    /// defaultValue. For example, WriteRegistryValueAs stores true as the text True and
    /// Convert.ToBoolean turns it back into true. Stored text abc read as int makes Convert.ToInt32
    /// throw FormatException, which is caught and gives defaultValue.
    /// </summary>
    internal T? ReadRegistryValueAs<T>(string valueName, T? defaultValue)
    {
        try
        {
            if (global::System.String.IsNullOrEmpty(valueName))
            {
                _logger.Warning(StringTable.bwk(-1962600806));
                return defaultValue;
            }
            var value = ReadRegistryValue(StringTable.bwk(-1962595382), valueName);
            if (value == null)
            {
                return defaultValue;
            }
            if (typeof(T) == typeof(string))
            {
                // The cast goes through object because a concrete type cannot be converted
                // straight to an open T. The typeof check above guarantees that the cast succeeds
                // at run time.
                return (T)(object)value.ToString()!;
            }
            if (typeof(T) == typeof(int))
            {
                return (T)(object)global::System.Convert.ToInt32(value);
            }
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)global::System.Convert.ToBoolean(value);
            }
            if (typeof(T) == typeof(double))
            {
                return (T)(object)global::System.Convert.ToDouble(value);
            }
            return defaultValue;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962600637) + valueName, ex);
            return defaultValue;
        }
    }
    /// <summary>
    /// Writes under the same settings path that ReadRegistryValueAs reads from. Returns false for a
    /// blank name or for an exception that reaches this method.
    /// </summary>
    internal bool WriteRegistryValueAs<T>(string valueName, T? value)
    {
        try
        {
            if (global::System.String.IsNullOrEmpty(valueName))
            {
                _logger.Warning(StringTable.bwk(-1962600659));
                return false;
            }
            WriteRegistryValue(StringTable.bwk(-1962595382), valueName, value);
            return true;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(string.Concat(StringTable.bwk(-1962600683), valueName), ex);
            return false;
        }
    }
    /// <summary>
    /// Builds a text document from ReadAllRegistryValues and ReadFavoriteProducts and writes it to
    /// filePath, replacing any existing file. Both readers return empty collections when keys are
    /// missing, so an export with nothing stored still succeeds. Any exception is logged and gives
    /// false.
    /// </summary>
    internal bool ExportSettings(string filePath)
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962600464) + filePath);
            var settings = ReadAllRegistryValues();
            var favorites = ReadFavoriteProducts();
            var builder = new global::System.Text.StringBuilder();
            builder.AppendLine(StringTable.bwk(-1962600492));
            // The timestamp is taken in UTC and formatted with a string table format entry.
            builder.AppendLine($"{StringTable.bwk(-1962600532)}{global::System.DateTime.UtcNow.ToString(StringTable.bwk(-1962649880))}{StringTable.bwk(-1962600524)}");
            builder.AppendLine(StringTable.bwk(-1962600573));
            var entries = settings.ToList();
            for (int index = 0; index < entries.Count; index++)
            {
                // A separator goes after every entry but the last. For three entries, indices 0
                // and 1 get it and index 2 gets an empty string; the favorites loop below follows
                // the same rule.
                string separator = index < entries.Count - 1 ? StringTable.bwk(-1962600555) : global::System.String.Empty;
                builder.AppendLine($"{StringTable.bwk(-1962602387)}{entries[index].Key}{StringTable.bwk(-1962602375)}{entries[index].Value}{StringTable.bwk(-1962602378)}{separator}");
            }
            builder.AppendLine(StringTable.bwk(-1962602418));
            builder.AppendLine(StringTable.bwk(-1962602405));
            for (int index = 0; index < favorites.Count; index++)
            {
                string separator = index < favorites.Count - 1 ? StringTable.bwk(-1962600555) : global::System.String.Empty;
                builder.AppendLine($"{StringTable.bwk(-1962602387)}{favorites[index]}{StringTable.bwk(-1962602378)}{separator}");
            }
            builder.AppendLine(StringTable.bwk(-1962602452));
            builder.AppendLine(StringTable.bwk(-1962647734));
            // GetDirectoryName returns an empty string for a bare file name. In that case no
            // folder is created and the file is written relative to the current directory.
            var directory = global::System.IO.Path.GetDirectoryName(filePath);
            if (!global::System.String.IsNullOrEmpty(directory) && !global::System.IO.Directory.Exists(directory))
            {
                global::System.IO.Directory.CreateDirectory(directory);
            }
            global::System.IO.File.WriteAllText(filePath, builder.ToString());
            _logger.Info(StringTable.bwk(-1962602438) + settings.Count + StringTable.bwk(-1962602263) + favorites.Count + StringTable.bwk(-1962602244));
            return true;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962602301) + filePath, ex);
            return false;
        }
    }
    /// <summary>
    /// Checks two known names in the settings subkey. The first must name an existing directory
    /// when it is non-empty. The second must be one of the four values that WriteDefaultSystem also
    /// accepts. Each entry is checked inside its own try, so one failure sets the result to false
    /// without stopping the rest; only an exception outside the loop returns false early.
    /// </summary>
    internal bool ValidateSettings()
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962602332));
            bool isValid = true;
            var settings = ReadAllRegistryValues();
            foreach (var entry in settings)
            {
                try
                {
                    // Names are lowercased before they are compared, so value names stored in any
                    // letter case still match.
                    string key = entry.Key.ToLower();
                    if (key == StringTable.bwk(-1962602366))
                    {
                        if (!string.IsNullOrEmpty(entry.Value?.ToString()) && !global::System.IO.Directory.Exists(entry.Value.ToString()!))
                        {
                            _logger.Warning($"{StringTable.bwk(-1962602140)}{entry.Value}");
                            isValid = false;
                        }
                    }
                    else if (key == StringTable.bwk(-1962602352))
                    {
                        string[] validSystems = { StringTable.bwk(-1962639652), StringTable.bwk(-1962593868), StringTable.bwk(-1962575536), StringTable.bwk(-1962590669) };
                        if (entry.Value != null && !validSystems.Contains(entry.Value.ToString()))
                        {
                            _logger.Warning($"{StringTable.bwk(-1962602202)}{entry.Value}");
                            isValid = false;
                        }
                    }
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning(StringTable.bwk(-1962602209) + entry.Key + StringTable.bwk(-1962649176) + ex.Message);
                    isValid = false;
                }
            }
            var favorites = ReadFavoriteProducts();
            foreach (var favorite in favorites)
            {
                if (string.IsNullOrEmpty(favorite))
                {
                    _logger.Warning(StringTable.bwk(-1962601985));
                    isValid = false;
                }
            }
            _logger.Info(StringTable.bwk(-1962602018) + isValid);
            return isValid;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962602103), ex);
            return false;
        }
    }
    /// <summary>
    /// Opens the root key writable and deletes two subtrees: favorites and the settings subkey that
    /// ReadAllRegistryValues reads. If the root key is missing, both deletions are skipped.
    /// </summary>
    internal void ResetSettings()
    {
        try
        {
            _logger.Info(StringTable.bwk(-1962601886));
            using var rootKey = global::Microsoft.Win32.Registry.CurrentUser.OpenSubKey(StringTable.bwk(-1962594827), true);
            if (rootKey != null)
            {
                try
                {
                    rootKey.DeleteSubKeyTree(StringTable.bwk(-1962594713));
                    _logger.Info(StringTable.bwk(-1962601896));
                }
                catch (global::System.ArgumentException)
                {
                    _logger.Info(StringTable.bwk(-1962601948));
                }
                try
                {
                    rootKey.DeleteSubKeyTree(StringTable.bwk(-1962627530));
                    _logger.Info(StringTable.bwk(-1962601954));
                }
                catch (global::System.ArgumentException)
                {
                    _logger.Info(StringTable.bwk(-1962601733));
                }
            }
            _logger.Info(StringTable.bwk(-1962601762));
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962601856), ex);
        }
    }
    /// <summary>
    /// Copies each non-null value under the settings subkey into a dictionary keyed by value name.
    /// Names are unique within one registry key, so no assignment overwrites an earlier entry.
    /// Missing keys or an exception return what was gathered so far.
    /// </summary>
    internal global::System.Collections.Generic.IDictionary<string, object?> ReadAllRegistryValues()
    {
        var values = new global::System.Collections.Generic.Dictionary<string, object?>();
        try
        {
            _logger.Debug(StringTable.bwk(-1962601626));
            using var rootKey = global::Microsoft.Win32.Registry.CurrentUser.OpenSubKey(StringTable.bwk(-1962594827));
            if (rootKey == null)
            {
                _logger.Debug(StringTable.bwk(-1962601635));
                return values;
            }
            using (var settingsKey = rootKey.OpenSubKey(StringTable.bwk(-1962627530)))
            {
                if (settingsKey == null)
                {
                    _logger.Debug(StringTable.bwk(-1962601700));
                    return values;
                }
                foreach (string valueName in settingsKey.GetValueNames())
                {
                    var value = settingsKey.GetValue(valueName);
                    if (value != null)
                    {
                        values[valueName] = value;
                    }
                }
            }
            _logger.Info(StringTable.bwk(-1962601513) + values.Count + StringTable.bwk(-1962601551));
            return values;
        }
        catch (global::System.Exception ex)
        {
            _logger.Error(StringTable.bwk(-1962601581), ex);
            return values;
        }
    }
}
