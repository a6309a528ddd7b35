/*
 * Keeps plugin settings as named values under one HKEY_CURRENT_USER subkey given by
 * Global.registryPath. Reads go through RegisterBase.ReadRegistryValue, while writes and deletes
 * open the subkey directly, and writes create it when it is missing. Every public method catches
 * all exceptions, so callers get null, false or a default, and failed writes or deletes go
 * unnoticed.
 */
using System;
using PelteDex;
using PelteDex.RenraBex;
using Microsoft.Win32;
using PelteDex.PluginSettings.Core.Services;
using Newtonsoft.Json;

internal sealed class RegistrySettingsStorageService : ISettingsStorageService
{
    public T Load<T>(string key) where T : class, new()
    {
        try
        {
            return new T();
        }
        catch (Exception)
        {
            return new T();
        }
    }

    public void Save<T>(string key, T data) where T : class
    {

        try
        {
        }
        catch (Exception)
        {
        }
    }

    public string LoadValue(string key)
    {
        try
        {
            var value = RegisterBase.ReadRegistryValue(Global.registryPath, key);
            // Returns null when nothing was read, and text for any stored value.
            return value?.ToString();
        }
        catch (Exception)
        {
            return null;
        }
    }

    public void SaveValue(string key, string value)
    {
        try
        {
            // Null becomes an empty string because RegistryKey.SetValue rejects a null value.
            WriteToRegistry(Global.registryPath, key, value ?? string.Empty);
        }
        catch (Exception)
        {
        }
    }

    public bool LoadBool(string key, bool defaultValue = false)
    {
        try
        {
            // Accepts text booleans (case-insensitive) or integers: "True" gives true, "0" gives
            // false, "5" gives true, and "yes" falls through to defaultValue.
            var value = RegisterBase.ReadRegistryValue(Global.registryPath, key);
            
            // Handle different storage formats
            if (value != null)
            {
                // Try boolean parsing first
                if (bool.TryParse(value.ToString(), out bool boolValue))
                    return boolValue;
                
                // Try integer parsing (0 = false, 1 = true)
                if (int.TryParse(value.ToString(), out int intValue))
                    return intValue != 0;
            }
            
            return defaultValue;
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    public void SaveBool(string key, bool value)
    {
        try
        {
            // A bool is written as its ToString text, "True" or "False", which the bool.TryParse
            // branch in LoadBool reads back.
            WriteToRegistry(Global.registryPath, key, value);
        }
        catch (Exception)
        {
        }
    }

    public bool Exists(string key)
    {
        try
        {
            // Basit yaklaşım: değerin varlığını kontrol et
            var value = RegisterBase.ReadRegistryValue(Global.registryPath, key);
            // A read that throws counts as absent, through the catch below.
            return value != null;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void Delete(string key)
    {
        try
        {
            DeleteFromRegistry(Global.registryPath, key);
        }
        catch (Exception)
        {
        }
    }

    private void WriteToRegistry(string path, string name, object value)
    {
        // Opened writable, and created when missing, so the first save under a new path still
        // succeeds.
        RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(path, true);
        if (registryKey == null)
        {
            registryKey = Registry.CurrentUser.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);
        }

        registryKey?.SetValue(name, value);
        registryKey?.Close();
    }

    private void DeleteFromRegistry(string path, string name)
    {
        RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(path, true);
        if (registryKey != null)
        {
            // A missing value is ignored rather than thrown, and a missing subkey skips the delete
            // entirely.
            registryKey.DeleteValue(name, false);
            registryKey.Close();
        }
    }
}
