// Stand-in for DevExpress.XtraEditors.WindowsFormsSettings: application-wide WinForms settings (DPI awareness, scaling, corners).
using System;
using System.Runtime.InteropServices;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public static class WindowsFormsSettings
    {
        public static bool AllowDpiScale { get; set; } = true;
        public static DefaultBoolean AllowAutoScale { get; set; }
        public static DefaultBoolean AllowRoundedWindowCorners { get; set; }
        public static bool IsDPIAware { get; private set; }

        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        /// <summary>Makes the process DPI-aware (Win32 SetProcessDPIAware).</summary>
        public static void SetDPIAware()
        {
            try { IsDPIAware = SetProcessDPIAware(); }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }
        }
    }
}
