/*
 * Saves the public static properties declared on a type under a path in HKEY_CURRENT_USER, and
 * loads them back. Both directions follow the same rule for descending into subkeys, so the
 * registry layout matches on both sides. Loading reads HKEY_CURRENT_USER first and falls back to
 * HKEY_LOCAL_MACHINE. It turns the stored text back into the property's type with Enum.Parse or
 * Convert.ChangeType. Failures while loading are swallowed per property, which leaves that
 * property at its current value.
 */
namespace PelteDex.RenraBex
{
    using System;
    using Microsoft.Win32;
    using System.Reflection;
    using System.ComponentModel;

    public class RegisterBase
    {

        /// <summary>
        /// Every value is written as its ToString text. A property whose type is outside the exact
        /// System namespace and is neither an enum nor the declaring type itself, System.Drawing
        /// types included, becomes a subkey
        /// named after it that holds that type's own static properties. Null values are skipped,
        /// and a property that fails to read or write is skipped silently.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void SaveSettingsToRegistry(Type type, string path)
        {

            // The key is opened writable and created, with full subtree rights, only if it does
            // not exist yet.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true);
            if (key == null) key = Registry.CurrentUser.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);
            // Because of DeclaredOnly, static properties inherited from base types are neither
            // saved nor loaded.
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);

            foreach (PropertyInfo propertyInfo in properties)
            {

                if (propertyInfo.PropertyType.Namespace != "System" && !propertyInfo.PropertyType.IsEnum && propertyInfo.PropertyType != type)
                {
                    Type nestedType = propertyInfo.PropertyType;
                    // The child path is built by appending the property name. For example, path
                    // "Software\\App" and property Colors give "Software\\App\\Colors".
                    SaveSettingsToRegistry(nestedType, string.Format("{0}\\{1}", path, propertyInfo.Name));
                    continue;
                }
                try
                {
                    // The target argument is ignored for a static getter.
                    object value = propertyInfo.GetValue(type, null);

                    if (value != null)
                    {
                        if (propertyInfo.PropertyType.IsEnum)
                        {
                            // Removes any subkey named after the enum property. On load, such a
                            // subkey makes a missing value fall back to the enum's first value.
                            DeleteFromRegistryIfExists(path, propertyInfo.Name);
                        }
                        key.SetValue(propertyInfo.Name, value.ToString());
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// Opens read-only only to test that the key exists, and closes it before deleting the
        /// whole tree. Any error is ignored.
        /// </summary>
        private static void DeleteFromRegistryIfExists(string path, string name)
        {
            try
            {
                var fullPath = string.Format("{0}\\{1}", path, name);
                var existingKey = Registry.CurrentUser.OpenSubKey(fullPath, false);
                if (existingKey != null)
                {
                    existingKey.Close();
                    Registry.CurrentUser.DeleteSubKeyTree(fullPath, false);
                }
            }
            catch (Exception)
            {

            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void LoadSettingsFromRegistry(Type type, string path)
        {

            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);

            foreach (PropertyInfo propertyInfo in properties)
            {

                // Properties without a setter are skipped before the nested check. Unlike saving,
                // loading therefore never descends through a read-only property.
                if (!propertyInfo.CanWrite)
                {
                    continue;
                }

                if (propertyInfo.PropertyType.Namespace != "System" && !propertyInfo.PropertyType.IsEnum && propertyInfo.PropertyType != type)
                {
                    Type nestedType = propertyInfo.PropertyType;
                    LoadSettingsFromRegistry(nestedType, string.Format("{0}\\{1}", path, propertyInfo.Name));
                    continue;
                }
                object readValue = null;

                if (propertyInfo.PropertyType.IsEnum)
                {
                    readValue = ReadRegistryValue(path, propertyInfo);

                    // When no value is stored but a subkey with the property's name exists, the
                    // first element of Enum.GetValues is used instead.
                    if (readValue == null)
                    {
                        try
                        {
                            var registryPath = string.Format("{0}\\{1}", path, propertyInfo.Name);
                            RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath, false);
                            if (key != null)
                            {
                                var value = Enum.GetValues(propertyInfo.PropertyType).GetValue(0);
                                readValue = value != null ? value.ToString() : null;
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }

                }
                else readValue = ReadRegistryValue(path, propertyInfo);

                if (readValue != null)
                {
                    try
                    {
                        if (propertyInfo.PropertyType.IsEnum)
                        {
                            // Parses the text that ToString wrote on save, normally the member
                            // name.
                            object enumValue = Enum.Parse(propertyInfo.PropertyType, readValue.ToString());
                            propertyInfo.SetValue(null, enumValue, null);
                        }
                        else
                        {
                            // Converts the stored text, for example "42" becomes 42 for an int
                            // property. A type that ChangeType cannot produce throws, which is
                            // caught, so the property keeps its value.
                            propertyInfo.SetValue(null, Convert.ChangeType(readValue, propertyInfo.PropertyType), null);
                        }
                    }

                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Checks HKEY_CURRENT_USER, then HKEY_LOCAL_MACHINE. Returns null if neither holds the
        /// value or if any registry access throws.
        /// </summary>
        internal static object ReadRegistryValue(string path, string property)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(path, false);
                if (key != null)
                {
                    object value = key.GetValue(property, null);
                    if (value != null) return value;
                }

                return ReadFromLocalMachineRegistry(path, property);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as the string overload, keyed by the property's name.
        /// </summary>
        internal static object ReadRegistryValue(string path, PropertyInfo property)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(path, false);
                if (key != null)
                {
                    object value = key.GetValue(property.Name, null);
                    if (value != null) return value;
                }

                return ReadFromLocalMachineRegistry(path, property);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Has no handler of its own, so its exceptions reach the try block in ReadRegistryValue.
        /// </summary>
        private static object ReadFromLocalMachineRegistry(string path, PropertyInfo property)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(path, false);
            if (key != null)
            {
                object value = key.GetValue(property.Name, null);
                if (value != null) return value;
            }
            return null;
        }

        /// <summary>
        /// Unlike the private overload, this public one has no caller-side handler here, so
        /// registry exceptions propagate to whoever calls it.
        /// </summary>
        public static object ReadFromLocalMachineRegistry(string path, string property)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(path, false);
            if (key != null)
            {
                object value = key.GetValue(property, null);
                if (value != null) return value;
            }
            return null;
        }
    }
}
