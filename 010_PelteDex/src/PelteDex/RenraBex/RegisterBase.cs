namespace PelteDex.RenraBex {
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using Microsoft.Win32;
    
    
    /// <summary>
    /// Class with methods for save and load all properties
    /// </summary>
    public class RegisterBase {
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void SaveToRegistry(System.Type type, string pathRegistry) {
            // Writes go to HKEY_CURRENT_USER. The key and its subtree are created when the key
            // does not exist yet.
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pathRegistry, true);
            if ((rKey == null)) {
                rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(pathRegistry, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            // Only public static properties declared on the type itself are persisted. Instance
            // members and inherited members are ignored.
            System.Reflection.PropertyInfo[] propertyInfos = type.GetProperties((System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly));
            foreach (System.Reflection.PropertyInfo p in propertyInfos) {
                // A property whose type lies outside the System namespace itself is treated as a
                // nested settings class and saved under a subkey named after the property. For
                // example, Settings.SubSection goes to "<path>\SubSection".
                if ((p.PropertyType.Namespace != "System")) {
                    System.Type recType = p.PropertyType;
                    SaveToRegistry(recType, string.Format("{0}\\{1}", pathRegistry, p.Name));
                    continue;
                }
                // Every value is stored as its ToString text. A failing property, such as one
                // returning null, is skipped and the rest are still saved.
                try {
                    rKey.SetValue(p.Name, p.GetValue(type, null).ToString());
                }
                catch {
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void LoadFromRegistry(System.Type type, string pathRegistry) {
            System.Reflection.PropertyInfo[] propertyInfos = type.GetProperties((System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly));
            foreach (System.Reflection.PropertyInfo propertyInfo in propertyInfos) {
                if ((propertyInfo.PropertyType.Namespace != "System")) {
                    System.Type recType = propertyInfo.PropertyType;
                    LoadFromRegistry(recType, string.Format("{0}\\{1}", pathRegistry, propertyInfo.Name));
                    continue;
                }
                // When nothing is found in either hive, the property keeps its current value,
                // usually the field initializer.
                var value = ReadRegistryValue(pathRegistry, propertyInfo);
                if ((value != null)) {
                    // ChangeType is outside any try. A stored text that cannot convert to the
                    // property type throws out of the load, and the properties after it stay
                    // unloaded.
                    propertyInfo.SetValue(null, System.Convert.ChangeType(value, propertyInfo.PropertyType), null);
                }
            }
        }
        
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
        
        /// <summary>
        /// The per-user value wins, and HKEY_LOCAL_MACHINE is read only when the user key or the
        /// value is missing. Any exception returns null.
        /// </summary>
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
            // This is not wrapped in a try, so errors from opening the key reach callers other
            // than ReadRegistryValue.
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
