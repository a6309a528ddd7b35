/*
 * Persists the public static properties declared on a type to the Windows registry and reads them
 * back. It recurses into properties whose type is a class outside the System namespace.
 * SaveToRegistry writes each value as a string under a key in HKEY_CURRENT_USER. LoadFromRegistry
 * reads each value through ReadRegistryValue, which tries HKEY_CURRENT_USER first and then
 * HKEY_LOCAL_MACHINE, converts it with ConvertStoredValue and sets the property. Failures on
 * single properties are swallowed, so the rest of the type still saves or loads.
 */
namespace PelteDex.RenraBex {
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using Microsoft.Win32;
    
    
    /// <summary>
    /// Class with methods for save and load all properties
    /// </summary>
    public class RegisterBase {
        
        /// <summary>
        /// Opens the key for writing and creates it when absent. Only properties declared on this
        /// type are written, not inherited ones. A string property is a class, but its namespace is
        /// exactly "System", so it is stored as a value and not recursed into. A List&lt;int&gt;
        /// property, whose namespace is System.Collections.Generic, would be recursed into.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void SaveToRegistry(System.Type type, string pathRegistry) {
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pathRegistry, true);
            if ((rKey == null)) {
                rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(pathRegistry, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            System.Reflection.PropertyInfo[] propertyInfos = type.GetProperties((System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly));
            foreach (System.Reflection.PropertyInfo p in propertyInfos) {
                // A class-typed property whose type lies outside the System namespace itself is treated as a
                // nested settings class and saved under a subkey named after the property. For
                // example, Settings.SubSection goes to "<path>\SubSection".
                if ((p.PropertyType.IsClass && (p.PropertyType.Namespace != "System"))) {
                    System.Type recType = p.PropertyType;
                    SaveToRegistry(recType, string.Format("{0}\\{1}", pathRegistry, p.Name));
                    continue;
                }
                try {
                    // The property is static, so the target argument is ignored. System types are
                    // stored with ToString and all others through their TypeConverter as invariant
                    // text. A null value makes ToString throw, and that property is left
                    // unwritten.
                    object v = p.GetValue(type, null);
                    rKey.SetValue(p.Name, (p.PropertyType.Namespace == "System") ? v.ToString() : TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(v));
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// Unlike saving, this never creates a key. Each property is looked up by name under the
        /// path, and a property with no value in either hive keeps its current value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void LoadFromRegistry(System.Type type, string pathRegistry) {
            System.Reflection.PropertyInfo[] propertyInfos = type.GetProperties((System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly));
            foreach (System.Reflection.PropertyInfo propertyInfo in propertyInfos) {
                if ((propertyInfo.PropertyType.IsClass && (propertyInfo.PropertyType.Namespace != "System"))) {
                    System.Type recType = propertyInfo.PropertyType;
                    LoadFromRegistry(recType, string.Format("{0}\\{1}", pathRegistry, propertyInfo.Name));
                    continue;
                }
                var value = ReadRegistryValue(pathRegistry, propertyInfo);
                if ((value != null)) {
                    // A stored text that cannot convert to the property type, or a property
                    // that cannot be set, is skipped and the properties after it still load.
                    try {
                        propertyInfo.SetValue(null, ConvertStoredValue(value, propertyInfo.PropertyType), null);
                    }
                    catch {
                    }
                }
            }
        }
        
        /// <summary>
        /// Picks a conversion for the stored text. Types outside System use their TypeConverter's
        /// invariant parse, which matches how Save wrote them. Non-enum IConvertible System types
        /// go through Convert.ChangeType, so "True" becomes true for a bool. Anything else in
        /// System falls back to its TypeConverter.
        /// </summary>
        private static object ConvertStoredValue(object value, System.Type targetType) {
            if ((targetType.Namespace != "System")) {
                return TypeDescriptor.GetConverter(targetType).ConvertFromInvariantString(value.ToString());
            }
            if ((!targetType.IsEnum && typeof(System.IConvertible).IsAssignableFrom(targetType))) {
                return System.Convert.ChangeType(value, targetType);
            }
            return TypeDescriptor.GetConverter(targetType).ConvertFromString(value.ToString());
        }
        
        /// <summary>
        /// Returns the HKEY_CURRENT_USER value when present, otherwise the HKEY_LOCAL_MACHINE one.
        /// Any exception, including one from the fallback read, gives null, the same result as a
        /// missing value.
        /// </summary>
        internal static object ReadRegistryValue(string pathRegistry, string propertyName) {
            try {
                Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pathRegistry, false);
                bool exists = (rKey != null);
                if (exists) {
                    var value = rKey.GetValue(propertyName, null);
                    return (value != null) ? value : ReadFromLocalMachineRegistry(pathRegistry, propertyName);
                }
                else {
                    return ReadFromLocalMachineRegistry(pathRegistry, propertyName);
                }
            }
            catch (System.Exception ) {
                return null;
            }
        }
        
        internal static object ReadRegistryValue(string pathRegistry, System.Reflection.PropertyInfo propertyInfo) {
            try {
                Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pathRegistry, false);
                bool exists = (rKey != null);
                if (exists) {
                    var value = rKey.GetValue(propertyInfo.Name, null);
                    return (value != null) ? value : ReadLocalMachineValue(pathRegistry, propertyInfo);
                }
                else {
                    return ReadLocalMachineValue(pathRegistry, propertyInfo);
                }
            }
            catch (System.Exception ) {
                return null;
            }
        }
        
        /// <summary>
        /// Has no handler of its own; an exception reaches ReadRegistryValue, whose catch turns it
        /// into null.
        /// </summary>
        private static object ReadLocalMachineValue(string pathRegistry, System.Reflection.PropertyInfo propertyInfo) {
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(pathRegistry, false);
            bool exists = (rKey != null);
            if (exists) {
                var value = rKey.GetValue(propertyInfo.Name, null);
                return (value != null) ? value : null;
            }
            return null;
        }
        
        /// <summary>
        /// Read any value from local machine
        /// </summary>
        /// <param name="path"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        public static object ReadFromLocalMachineRegistry(string path, string property) {
            // When this is called directly, an exception from opening or reading the key is not
            // caught here and reaches the caller.
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, false);
            bool exists = (rKey != null);
            if (exists) {
                var value = rKey.GetValue(property, null);
                return (value != null) ? value : null;
            }
            return null;
        }
    }
}
