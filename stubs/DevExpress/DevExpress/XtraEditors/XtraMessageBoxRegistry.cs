// Part of the XtraMessageBox stand-in (no public DevExpress type): reads/writes the saved choice of a message box in HKCU.
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DevExpress.XtraEditors
{
    internal static class XtraMessageBoxRegistry
    {
        public static string Read(XtraMessageBoxArgs a)
        {
            if (string.IsNullOrEmpty(a.RegistryKey)) return null;
            using (var k = Registry.CurrentUser.OpenSubKey(a.RegistryPath ?? string.Empty))
                return k?.GetValue(a.RegistryKey) as string;
        }

        public static void Write(XtraMessageBoxArgs a, string value)
        {
            if (string.IsNullOrEmpty(a.RegistryKey)) return;
            using (var k = Registry.CurrentUser.CreateSubKey(a.RegistryPath ?? string.Empty))
                k?.SetValue(a.RegistryKey, value);
        }
    }
}
