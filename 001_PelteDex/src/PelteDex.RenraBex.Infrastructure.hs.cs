/*
 * Stores plugin favorites and settings in the current user's registry hive (HKCU) and logs each
 * step. The public interface methods pass straight through to internal workers. Favorites are
 * values under a favorites subkey of Constants.RegistryRootPath. The default system and local
 * folder are read and written under Constants.RegistryKeyPath through ReadRegistry and
 * WriteRegistry. Most methods catch their own exceptions, log them and return a fallback (an empty
 * list, null, a default value or false) instead of throwing. No state is kept between calls: each
 * operation opens and disposes its own registry keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.RenraBex.Core.Utils;

/// <summary>
/// 设置服务实现类，负责管理插件设置和注册表操作
/// </summary>
internal sealed class SettingsService : ISettingsService
{
    private readonly ILogger _logger;
    private readonly IFileService _fileService;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="logger">日志记录器</param>
    /// <param name="fileService">文件服务</param>
    internal SettingsService(ILogger logger, IFileService fileService)
    {
        // A null dependency throws here, so the rest of the class can use _logger without null
        // checks.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _fileService = fileService ?? throw new ArgumentNullException(nameof(fileService));
    }

    #region 接口实现

    /// <summary>
    /// 获取收藏产品列表
    /// </summary>
    public List<string> GetFavoriteProducts()
    {
        return ReadFavoriteProducts();
    }

    /// <summary>
    /// 保存收藏产品
    /// </summary>
    public void SaveFavoriteProduct(string productId)
    {
        AppendFavoriteProduct(productId);
    }

    /// <summary>
    /// 移除收藏产品
    /// </summary>
    public void RemoveFavoriteProduct(string productId)
    {
        DeleteFavoriteEntry(productId);
    }

    /// <summary>
    /// 加载插件设置
    /// </summary>
    public void LoadSettings()
    {
        // Reads both settings only to log them and caches nothing, so later getters go back to the
        // registry.
        LogCurrentSettings();
    }

    /// <summary>
    /// 保存插件设置
    /// </summary>
    public void SaveSettings()
    {
        // Writes nothing: SetDefaultSystem, SetLocalFolder and SaveFavoriteProduct already persist
        // immediately, so this method only logs.
        LogSettingsSaved();
    }

    /// <summary>
    /// 获取注册表值
    /// </summary>
    public object GetRegistryValue(string keyPath, string valueName)
    {
        return ReadRegistry(keyPath, valueName);
    }

    /// <summary>
    /// 设置注册表值
    /// </summary>
    public void SetRegistryValue(string keyPath, string valueName, object value)
    {
        WriteRegistry(keyPath, valueName, value);
    }

    /// <summary>
    /// 获取默认系统
    /// </summary>
    public string GetDefaultSystem()
    {
        return ReadDefaultSystem();
    }

    /// <summary>
    /// 设置默认系统
    /// </summary>
    public void SetDefaultSystem(string systemName)
    {
        WriteDefaultSystem(systemName);
    }

    /// <summary>
    /// 获取本地文件夹
    /// </summary>
    public string GetLocalFolder()
    {
        return ReadLocalFolder();
    }

    /// <summary>
    /// 设置本地文件夹
    /// </summary>
    public void SetLocalFolder(string folderPath)
    {
        WriteLocalFolder(folderPath);
    }

    #endregion

    #region 收藏夹管理

    /// <summary>
    /// 从注册表读取收藏产品列表
    /// </summary>
    internal List<string> ReadFavoriteProducts()
    {
        // The list is created outside the try, so if a read fails partway the catch path returns
        // whatever was collected before the failure.
        var favorites = new List<string>();

        try
        {
            _logger.Debug("正在获取收藏产品列表...");

            // Opened read-only. OpenSubKey returns null instead of throwing when the key is
            // absent, and that case is treated as an empty favorites list.
            using (var rootKey = Registry.CurrentUser.OpenSubKey(Constants.RegistryRootPath))
            {
                if (rootKey == null)
                {
                    _logger.Info("插件注册表键不存在，收藏列表为空");
                    return favorites;
                }

                using (var favoritesKey = rootKey.OpenSubKey(Constants.FavoritesKeyName))
                {
                    if (favoritesKey == null)
                    {
                        _logger.Info("收藏夹注册表键不存在，收藏列表为空");
                        return favorites;
                    }

                    // Value names are ignored and only the data is returned, in the order
                    // GetValueNames gives. Values that are null or whose text is empty are
                    // skipped.
                    foreach (var valueName in favoritesKey.GetValueNames())
                    {
                        var value = favoritesKey.GetValue(valueName);
                        if (value != null && !string.IsNullOrEmpty(value.ToString()))
                        {
                            favorites.Add(value.ToString());
                        }
                    }
                }
            }

            _logger.Info($"获取收藏产品完成，共 {favorites.Count} 个");
        }
        catch (Exception ex)
        {
            _logger.Error("获取收藏产品失败", ex);
        }

        return favorites;
    }

    /// <summary>
    /// 将收藏产品写入注册表
    /// </summary>
    internal void AppendFavoriteProduct(string productId)
    {
        try
        {
            // A null or empty ID is logged and ignored before any registry key is created.
            if (string.IsNullOrEmpty(productId))
            {
                _logger.Warning("产品ID为空");
                return;
            }

            _logger.Debug("正在保存收藏产品: " + productId);

            // CreateSubKey opens the key, or creates it if missing, with write access. The first
            // save therefore also builds the root and favorites keys.
            using (var rootKey = Registry.CurrentUser.CreateSubKey(Constants.RegistryRootPath))
            {
                using (var favoritesKey = rootKey.CreateSubKey(Constants.FavoritesKeyName))
                {
                    // Each save adds a new value named "Favorite_" followed by the current tick
                    // count. Nothing checks for duplicates, so saving the same ID twice stores it
                    // under two value names.
                    var valueName = string.Format("Favorite_{0}", DateTime.Now.Ticks);
                    favoritesKey.SetValue(valueName, productId);
                }
            }

            _logger.Info("收藏产品保存成功: " + productId);
        }
        catch (Exception ex)
        {
            _logger.Error("保存收藏产品失败: " + productId, ex);
        }
    }

    /// <summary>
    /// 从注册表删除收藏产品
    /// </summary>
    internal void DeleteFavoriteEntry(string productId)
    {
        try
        {
            if (string.IsNullOrEmpty(productId))
            {
                _logger.Warning("产品ID为空");
                return;
            }

            _logger.Debug("正在移除收藏产品: " + productId);

            // Both keys are opened writable because DeleteValue needs write access.
            using (var rootKey = Registry.CurrentUser.OpenSubKey(Constants.RegistryRootPath, true))
            {
                if (rootKey == null)
                {
                    _logger.Info("插件注册表键不存在，无需移除");
                    return;
                }

                using (var favoritesKey = rootKey.OpenSubKey(Constants.FavoritesKeyName, true))
                {
                    if (favoritesKey == null)
                    {
                        _logger.Info("收藏夹注册表键不存在，无需移除");
                        return;
                    }

                    // The caller does not know the tick-based value names, so entries are matched
                    // by their data with exact, case-sensitive comparison. GetValueNames returns
                    // an array, so deleting inside the loop is fine. The method returns after the
                    // first match, so if an ID was saved twice, one copy remains.
                    foreach (var valueName in favoritesKey.GetValueNames())
                    {
                        var value = favoritesKey.GetValue(valueName);
                        if (value != null && value.ToString() == productId)
                        {
                            favoritesKey.DeleteValue(valueName);
                            _logger.Info("收藏产品移除成功: " + productId);
                            return;
                        }
                    }
                }
            }

            // Reached only when both keys exist but no value's data equals the ID.
            _logger.Info("未找到收藏产品: " + productId);
        }
        catch (Exception ex)
        {
            _logger.Error("移除收藏产品失败: " + productId, ex);
        }
    }

    #endregion

    #region 设置管理

    /// <summary>
    /// 加载插件设置
    /// </summary>
    internal void LogCurrentSettings()
    {
        try
        {
            _logger.Info("正在加载插件设置...");

            // Both readers catch their own errors and substitute defaults, so the log shows the
            // values that callers would actually get.
            var defaultSystem = ReadDefaultSystem();
            var localFolder = ReadLocalFolder();

            _logger.Info($"插件设置加载完成 - 默认系统: {defaultSystem}, 本地文件夹: {localFolder}");
        }
        catch (Exception ex)
        {
            _logger.Error("加载插件设置失败", ex);
        }
    }

    /// <summary>
    /// 保存插件设置
    /// </summary>
    internal void LogSettingsSaved()
    {
        try
        {
            _logger.Info("正在保存插件设置...");
            _logger.Info("插件设置保存完成");
        }
        catch (Exception ex)
        {
            _logger.Error("保存插件设置失败", ex);
        }
    }

    #endregion

    #region 注册表操作

    /// <summary>
    /// 获取注册表值
    /// </summary>
    /// <param name="keyPath">注册表键路径</param>
    /// <param name="valueName">值名称</param>
    /// <returns>注册表值</returns>
    internal object ReadRegistry(string keyPath, string valueName)
    {
        try
        {
            // An empty argument returns null, exactly as a missing key, a missing value or an
            // exception does. Callers cannot tell "absent" from "failed".
            if (string.IsNullOrEmpty(keyPath) || string.IsNullOrEmpty(valueName))
            {
                _logger.Warning("注册表路径或值名称为空");
                return null;
            }

            _logger.Debug($"正在读取注册表值: {keyPath}\\{valueName}");

            // The path is relative to HKCU and the key is opened read-only.
            using (var key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key == null)
                {
                    _logger.Debug($"注册表键不存在: {keyPath}");
                    return null;
                }

                // GetValue returns null when the value name does not exist under the key.
                var value = key.GetValue(valueName);
                _logger.Debug($"注册表值读取成功: {value}");
                return value;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"读取注册表值失败: {keyPath}\\{valueName}", ex);
            return null;
        }
    }

    /// <summary>
    /// 设置注册表值
    /// </summary>
    /// <param name="keyPath">注册表键路径</param>
    /// <param name="valueName">值名称</param>
    /// <param name="value">值</param>
    internal void WriteRegistry(string keyPath, string valueName, object value)
    {
        try
        {
            if (string.IsNullOrEmpty(keyPath) || string.IsNullOrEmpty(valueName))
            {
                _logger.Warning("注册表路径或值名称为空");
                return;
            }

            _logger.Debug($"正在设置注册表值: {keyPath}\\{valueName} = {value}");

            // CreateSubKey creates any missing part of the path. SetValue without an explicit kind
            // picks the registry type from the runtime type: an int becomes a DWORD, a string
            // becomes a string value, and most other types are stored as their ToString text.
            using (var key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                key.SetValue(valueName, value);
            }

            _logger.Info($"注册表值设置成功: {keyPath}\\{valueName}");
        }
        catch (Exception ex)
        {
            // Errors stop here and are not rethrown. WriteDefaultSystem, WriteLocalFolder and
            // WriteSetting therefore carry on and log success even when the write did not happen.
            _logger.Error($"设置注册表值失败: {keyPath}\\{valueName}", ex);
        }
    }

    #endregion

    #region 系统路径获取

    /// <summary>
    /// 获取默认系统
    /// </summary>
    /// <returns>默认系统</returns>
    internal string ReadDefaultSystem()
    {
        try
        {
            _logger.Debug("正在获取默认系统...");
            
            var defaultSystem = ReadRegistry(Constants.RegistryKeyPath, "DefaultSystem");
            // Only a missing value falls back to RevitCn. A stored empty string is returned as-is,
            // unlike in ReadLocalFolder. The stored text is not checked against the valid systems
            // here.
            var result = defaultSystem?.ToString() ?? Constants.RevitCn;
            
            _logger.Debug($"默认系统获取完成: {result}");
            return result;
        }
        catch (Exception ex)
        {
            _logger.Error("获取默认系统失败", ex);
            return Constants.RevitCn;
        }
    }

    /// <summary>
    /// 设置默认系统
    /// </summary>
    /// <param name="systemName">系统名称</param>
    internal void WriteDefaultSystem(string systemName)
    {
        try
        {
            if (string.IsNullOrEmpty(systemName))
            {
                _logger.Warning("系统名称为空");
                return;
            }

            _logger.Debug($"正在设置默认系统: {systemName}");
            
            // 验证系统名称是否有效
            var validSystems = new[] { Constants.RevitCn, Constants.RevitEn, Constants.REVIT_ZT, Constants.Inventor };
            // Contains uses exact, case-sensitive matching. An unknown name is not rejected: it is
            // replaced by RevitCn and written anyway, so a name that differs only in letter case
            // from a valid one ends up stored as RevitCn.
            if (!validSystems.Contains(systemName))
            {
                _logger.Warning($"无效的系统名称: {systemName}，使用默认值 {Constants.RevitCn}");
                systemName = Constants.RevitCn;
            }

            WriteRegistry(Constants.RegistryKeyPath, "DefaultSystem", systemName);
            _logger.Info($"默认系统设置成功: {systemName}");
        }
        catch (Exception ex)
        {
            _logger.Error($"设置默认系统失败: {systemName}", ex);
        }
    }

    /// <summary>
    /// 获取本地文件夹
    /// </summary>
    /// <returns>本地文件夹</returns>
    internal string ReadLocalFolder()
    {
        try
        {
            _logger.Debug("正在获取本地文件夹...");
            
            var localFolder = ReadRegistry(Constants.RegistryKeyPath, "LocalFolder");
            var result = localFolder?.ToString();
            
            // A null and an empty stored value both fall back to a fixed subfolder of the user's
            // Personal (Documents) folder. That folder is not created here.
            if (string.IsNullOrEmpty(result))
            {
                result = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Axis Architecture");
                _logger.Info($"使用默认本地文件夹: {result}");
            }

            _logger.Debug($"本地文件夹获取完成: {result}");
            return result;
        }
        catch (Exception ex)
        {
            _logger.Error("获取本地文件夹失败", ex);
            // The error path returns the same fallback path as the empty-value case, so callers
            // always get a non-empty string.
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Axis Architecture");
        }
    }

    /// <summary>
    /// 设置本地文件夹
    /// </summary>
    /// <param name="folderPath">文件夹路径</param>
    internal void WriteLocalFolder(string folderPath)
    {
        try
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                _logger.Warning("文件夹路径为空");
                return;
            }

            _logger.Debug($"正在设置本地文件夹: {folderPath}");
            
            // The folder is created before the path is saved. If creation fails, the method
            // returns without touching the registry, so no path that could not be created is
            // stored by this call.
            if (!System.IO.Directory.Exists(folderPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                    _logger.Info($"创建本地文件夹: {folderPath}");
                }
                catch (Exception createEx)
                {
                    _logger.Error($"创建本地文件夹失败: {folderPath}", createEx);
                    return;
                }
            }

            WriteRegistry(Constants.RegistryKeyPath, "LocalFolder", folderPath);
            _logger.Info($"本地文件夹设置成功: {folderPath}");
        }
        catch (Exception ex)
        {
            _logger.Error($"设置本地文件夹失败: {folderPath}", ex);
        }
    }

    #endregion

    #region 其他设置方法

    /// <summary>
    /// 检查产品是否已收藏
    /// </summary>
    /// <param name="productId">产品ID</param>
    /// <returns>是否已收藏</returns>
    internal bool HasFavoriteProduct(string productId)
    {
        try
        {
            if (string.IsNullOrEmpty(productId))
            {
                return false;
            }

            var favorites = ReadFavoriteProducts();
            // Reads the whole favorites list on every call and compares case-sensitively, the same
            // matching rule DeleteFavoriteEntry uses.
            return favorites.Contains(productId);
        }
        catch (Exception ex)
        {
            _logger.Error($"检查产品收藏状态失败: {productId}", ex);
            return false;
        }
    }

    /// <summary>
    /// 获取设置值
    /// </summary>
    /// <typeparam name="T">值类型</typeparam>
    /// <param name="keyPath">注册表键路径</param>
    /// <param name="defaultValue">默认值</param>
    /// <returns>设置值</returns>
    internal T ReadSetting<T>(string keyPath, T defaultValue)
    {
        try
        {
            if (string.IsNullOrEmpty(keyPath))
            {
                _logger.Warning("注册表路径为空");
                return defaultValue;
            }

            // The keyPath argument is used as a value name under Constants.RegistryKeyPath, not as
            // a key path.
            var value = ReadRegistry(Constants.RegistryKeyPath, keyPath);
            if (value == null)
            {
                return defaultValue;
            }

            // Only string, int, bool and double are converted. For example, a DWORD 1 read as bool
            // becomes true through Convert.ToBoolean(1), and the string "True" also becomes true.
            if (typeof(T) == typeof(string))
                return (T)(object)value.ToString();
            else if (typeof(T) == typeof(int))
                return (T)(object)Convert.ToInt32(value);
            else if (typeof(T) == typeof(bool))
                return (T)(object)Convert.ToBoolean(value);
            else if (typeof(T) == typeof(double))
                return (T)(object)Convert.ToDouble(value);

            // Any other T returns defaultValue, even when a value is stored.
            return defaultValue;
        }
        catch (Exception ex)
        {
            _logger.Error($"获取设置值失败: {keyPath}", ex);
            // A failed conversion lands here and yields defaultValue. For example, the string "1"
            // read as bool throws FormatException, and so does "abc" read as int.
            return defaultValue;
        }
    }

    /// <summary>
    /// 保存设置值
    /// </summary>
    /// <typeparam name="T">值类型</typeparam>
    /// <param name="keyPath">注册表键路径</param>
    /// <param name="value">值</param>
    internal bool WriteSetting<T>(string keyPath, T value)
    {
        try
        {
            if (string.IsNullOrEmpty(keyPath))
            {
                _logger.Warning("注册表路径为空");
                return false;
            }

            // WriteRegistry swallows its own errors, so true only means keyPath was non-empty. As
            // a round trip, WriteSetting("X", true) stores the string "True", which
            // ReadSetting<bool> converts back to true.
            WriteRegistry(Constants.RegistryKeyPath, keyPath, value);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"保存设置值失败: {keyPath}", ex);
            return false;
        }
    }

    /// <summary>
    /// 导出所有插件设置和收藏夹到 JSON 文件
    /// </summary>
    /// <param name="filePath">目标文件路径</param>
    /// <returns>是否导出成功</returns>
    internal bool ExportSettings(string filePath)
    {
        try
        {
            _logger.Info($"开始导出所有设置到: {filePath}");

            // Settings come from the SettingsKeyName subkey of Constants.RegistryRootPath, through
            // ReadAllSettings, and favorites come from the favorites subkey.
            var settings = ReadAllSettings();
            var favorites = ReadFavoriteProducts();
            var builder = new StringBuilder();

            builder.AppendLine("{");
            // The timestamp is UTC in round-trip "O" format.
            builder.AppendLine(string.Format("  \"ExportTime\": \"{0:O}\",", DateTime.UtcNow));
            builder.AppendLine("  \"Settings\": {");

            var entries = settings.ToList();
            for (int i = 0; i < entries.Count; i++)
            {
                var entry = entries[i];
                // Every entry except the last gets a trailing comma. With two settings, the first
                // line ends in "," and the second does not. With none, the output is an empty
                // object.
                var separator = i < entries.Count - 1 ? "," : string.Empty;
                // Every value is written as a JSON string through ToString, so a DWORD 5 is
                // exported as "5". A null value is exported as "".
                builder.AppendLine(string.Format("    \"{0}\": \"{1}\"{2}", EscapeJson(entry.Key), EscapeJson(entry.Value?.ToString()), separator));
            }

            builder.AppendLine("  },");
            builder.AppendLine("  \"Favorites\": [");

            for (int j = 0; j < favorites.Count; j++)
            {
                var separator = j < favorites.Count - 1 ? "," : string.Empty;
                builder.AppendLine("    \"" + EscapeJson(favorites[j]) + "\"" + separator);
            }

            builder.AppendLine("  ]");
            builder.AppendLine("}");

            // GetDirectoryName gives an empty string for a bare file name, and the file is then
            // written relative to the current directory. WriteAllText replaces any existing file.
            var directory = System.IO.Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            System.IO.File.WriteAllText(filePath, builder.ToString());

            _logger.Info(string.Format("所有设置导出成功，包含 {0} 个设置项和 {1} 个收藏", settings.Count, favorites.Count));
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"导出所有设置失败: {filePath}", ex);
            return false;
        }
    }

    /// <summary>
    /// 转义 JSON 字符串内容
    /// </summary>
    private static string EscapeJson(string value)
    {
        // Null becomes empty so the exported field remains a valid quoted string.
        if (value == null) return string.Empty;
        var sb = new StringBuilder(value.Length);
        foreach (var c in value)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < ' ') sb.Append(string.Format("\\u{0:x4}", (int)c));
                    else sb.Append(c);
                    break;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 验证注册表中的插件设置
    /// </summary>
    /// <returns>设置是否全部有效</returns>
    internal bool ValidateSettings()
    {
        try
        {
            _logger.Info("正在验证插件设置...");

            var isValid = true;
            var settings = ReadAllSettings();

            foreach (var setting in settings)
            {
                try
                {
                    // ToLower makes key matching case-insensitive. Keys other than these two are
                    // not checked and count as valid.
                    switch (setting.Key.ToLower())
                    {
                        case "localfolder":
                            // An empty or missing folder value is accepted. Only a non-empty path
                            // to a folder that does not exist fails.
                            if (!string.IsNullOrEmpty(setting.Value?.ToString()) && !System.IO.Directory.Exists(setting.Value.ToString()))
                            {
                                _logger.Warning(string.Format("本地文件夹不存在: {0}", setting.Value));
                                isValid = false;
                            }
                            break;
                        case "defaultsystem":
                            var validSystems = new[] { Constants.RevitCn, Constants.RevitEn, Constants.REVIT_ZT, Constants.Inventor };
                            // Uses the same four constants and exact matching as
                            // WriteDefaultSystem.
                            if (setting.Value != null && !validSystems.Contains(setting.Value.ToString()))
                            {
                                _logger.Warning(string.Format("无效的默认系统: {0}", setting.Value));
                                isValid = false;
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one setting marks the result invalid, and the loop goes on to
                    // the remaining settings.
                    _logger.Warning("验证设置项失败: " + setting.Key + ", " + ex.Message);
                    isValid = false;
                }
            }

            var favorites = ReadFavoriteProducts();
            foreach (var favorite in favorites)
            {
                if (string.IsNullOrEmpty(favorite))
                {
                    _logger.Warning("收藏夹中存在空的产品ID");
                    isValid = false;
                }
            }

            _logger.Info(string.Format("插件设置验证完成，结果: {0}", isValid));
            return isValid;
        }
        catch (Exception ex)
        {
            _logger.Error("验证插件设置失败", ex);
            return false;
        }
    }

    /// <summary>
    /// 删除注册表中的收藏夹和设置
    /// </summary>
    internal void ResetRegistrySettings()
    {
        try
        {
            _logger.Info("正在重置注册表设置...");

            // Opened writable because DeleteSubKeyTree needs write access. If the root key is
            // missing there is nothing to reset. The root key itself and any values stored
            // directly under it are kept.
            using (var rootKey = Registry.CurrentUser.OpenSubKey(Constants.RegistryRootPath, true))
            {
                if (rootKey != null)
                {
                    try
                    {
                        // DeleteSubKeyTree throws ArgumentException when the subkey does not
                        // exist. Catching it lets the second deletion still run.
                        rootKey.DeleteSubKeyTree(Constants.FavoritesKeyName);
                        _logger.Info("收藏夹注册表已删除");
                    }
                    catch (ArgumentException)
                    {
                        _logger.Info("收藏夹注册表不存在，跳过");
                    }

                    try
                    {
                        rootKey.DeleteSubKeyTree(Constants.SettingsKeyName);
                        _logger.Info("设置注册表已删除");
                    }
                    catch (ArgumentException)
                    {
                        _logger.Info("设置注册表不存在，跳过");
                    }
                }
            }

            _logger.Info("注册表设置重置完成");
        }
        catch (Exception ex)
        {
            _logger.Error("重置注册表设置失败", ex);
        }
    }

    /// <summary>
    /// 读取注册表中的所有设置项
    /// </summary>
    /// <returns>设置项字典</returns>
    internal IDictionary<string, object> ReadAllSettings()
    {
        // Created before the try, so a failure partway returns the settings read so far instead of
        // throwing.
        var settings = new Dictionary<string, object>();

        try
        {
            _logger.Debug("正在读取所有设置...");

            using (var rootKey = Registry.CurrentUser.OpenSubKey(Constants.RegistryRootPath))
            {
                if (rootKey == null)
                {
                    _logger.Debug("插件注册表键不存在");
                    return settings;
                }

                using (var settingsKey = rootKey.OpenSubKey(Constants.SettingsKeyName))
                {
                    if (settingsKey == null)
                    {
                        _logger.Debug("设置注册表键不存在");
                        return settings;
                    }

                    foreach (var valueName in settingsKey.GetValueNames())
                    {
                        var value = settingsKey.GetValue(valueName);
                        // Null values are skipped. Names from GetValueNames are unique, so the
                        // indexer never overwrites an earlier entry.
                        if (value != null)
                        {
                            settings[valueName] = value;
                        }
                    }
                }
            }

            _logger.Info(string.Format("读取所有设置完成，共 {0} 项", settings.Count));
        }
        catch (Exception ex)
        {
            _logger.Error("读取所有设置失败", ex);
        }

        return settings;
    }

    #endregion
}
