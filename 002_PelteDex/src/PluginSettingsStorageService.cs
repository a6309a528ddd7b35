/*
 * Stores plugin settings as named values under the current user's registry key at
 * PelteDex.Global.registryPath. Reads go through RegisterBase.ReadRegistryValue, and writes and
 * deletes go through private helpers that open the key for writing. Every public method catches
 * all exceptions, so a failure comes back as null, false or the given default, and callers never
 * see an error.
 */
using System;
using Microsoft.Win32;
using PelteDex.PluginSettings.Core.Services;

#region PluginSettings integration classes

internal sealed class PluginSettingsStorageService : ISettingsStorageService
{
    public T Load<T>(string sName) where T : class, new()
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

    public void Save<T>(string sName, T obj) where T : class
    {
        try
        {
        }
        catch (Exception)
        {
        }
    }

    public string LoadValue(string sName)
    {
        try
        {
            var value = PelteDex.RenraBex.RegisterBase.ReadRegistryValue(PelteDex.Global.registryPath, sName);
            // A missing value comes back as null, and any stored value is returned as its string
            // form.
            return value?.ToString();
        }
        catch (Exception)
        {
            return null;
        }
    }

    public void SaveValue(string sName, string sValue)
    {
        try
        {
            // A null value is stored as an empty string, so the name still exists afterwards and
            // Exists returns true.
            SaveToRegistry(PelteDex.Global.registryPath, sName, sValue ?? string.Empty);
        }
        catch (Exception)
        {
        }
    }

    public bool LoadBool(string sName, bool defaultValue = false)
    {
        try
        {
            var value = PelteDex.RenraBex.RegisterBase.ReadRegistryValue(PelteDex.Global.registryPath, sName);
            if (value != null)
            {
                // Handle both boolean and integer stored values
                if (bool.TryParse(value.ToString(), out var boolResult))
                    return boolResult;
                // Values that are not "true"/"false" text can still be read as numbers, so "1"
                // gives true, "0" gives false, and text such as "yes" falls through to
                // defaultValue.
                if (int.TryParse(value.ToString(), out var intResult))
                    return intResult != 0;
            }

            return defaultValue;
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    public void SaveBool(string sName, bool value)
    {
        try
        {
            // The bool is passed as an object, so the registry stores its text form "True" or
            // "False", which the bool.TryParse branch in LoadBool reads back.
            SaveToRegistry(PelteDex.Global.registryPath, sName, value);
        }
        catch (Exception)
        {
        }
    }

    public bool Exists(string sName)
    {
        try
        {
            var value = PelteDex.RenraBex.RegisterBase.ReadRegistryValue(PelteDex.Global.registryPath, sName);
            // A name counts as present only when a value is read back, and a failed read counts as
            // absent.
            return value != null;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void Delete(string sName)
    {
        try
        {
            DeleteFromRegistry(PelteDex.Global.registryPath, sName);
        }
        catch (Exception)
        {
        }
    }

    private void SaveToRegistry(string keyPath, string valueName, object value)
    {
        // The key is opened writable first and created only if it is missing; the null checks on
        // the next lines cover a key that is still null.
        var key = Registry.CurrentUser.OpenSubKey(keyPath, true);
        if (key == null)
            key = Registry.CurrentUser.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

        key?.SetValue(valueName, value);
        key?.Close();
    }

    private void DeleteFromRegistry(string keyPath, string valueName)
    {
        var key = Registry.CurrentUser.OpenSubKey(keyPath, true);
        if (key != null)
        {
            // Passing false means a missing value is ignored instead of throwing, and a missing
            // key skips the delete altogether.
            key.DeleteValue(valueName, false);
            key.Close();
        }
    }
}

#endregion
