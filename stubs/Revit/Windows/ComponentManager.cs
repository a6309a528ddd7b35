// Stand-in for Autodesk.Windows.ComponentManager (AdWindows.dll): the host's ribbon and main window.
// UIControlledApplication.CreateRibbonTab/CreateRibbonPanel add their tabs and panels to Ribbon.
using System;
using System.Diagnostics;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; } = new RibbonControl();

        /// <summary>The host's main window: the main window of the running process (zero when it has none).</summary>
        public static IntPtr ApplicationWindow
        {
            get { using (var p = Process.GetCurrentProcess()) return p.MainWindowHandle; }
        }
    }
}
