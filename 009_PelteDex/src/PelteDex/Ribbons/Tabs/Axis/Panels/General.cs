/*
 * Builds the General ribbon panel on the Axis tab. The naming-helpers, sheets and folders buttons
 * are added every time. An IFC button is added only when the current user's registry marks them as
 * server admin. Last, an options button goes into the panel's slide-out area. Every button factory
 * receives the running assembly's location.
 */
using AdWindows;
using Autodesk.Revit.UI;
using DevExpress.Utils.HtmlFormatting.Tags;
using Microsoft.Win32;
using System.Reflection;
using System.Windows;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class General
    {
        /// <summary>
        /// Location of the running assembly, so each button's command resolves to this DLL.
        /// </summary>
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel(Properties.Resources.AxisRibbon, Properties.Resources.General);
            string sTabName = Assembly.GetExecutingAssembly().GetName().Name;
            panel.AddItem(PelteDex.Ribbons.Tabs.Axis.NamingHelpers.RibbonItems.DataItem(STR_ASSEMBLY_PATH));
            panel.AddItem(PelteDex.Ribbons.Tabs.Axis.Sheets.RibbonItems.DataItem(STR_ASSEMBLY_PATH));
            panel.AddItem(PelteDex.Ribbons.Tabs.Axis.Folders.RibbonItems.DataItem(STR_ASSEMBLY_PATH));
            // The key is opened read-only and a null path falls back to an empty string. A missing
            // key returns null, which skips the IFC button.
            RegistryKey serverAdminKey = Registry.CurrentUser.OpenSubKey(Global.registryPath ?? string.Empty, false);
            if (serverAdminKey != null)
            {
                object isServerAdminValue = serverAdminKey.GetValue("serverAdmin");
                // Only a boxed int equal to exactly 1 qualifies, so a string "1" or any other
                // number leaves the IFC button out.
                if (isServerAdminValue != null && isServerAdminValue is int && (int)isServerAdminValue == 1)
                {
                    panel.AddItem(PelteDex.Ribbons.Tabs.Axis.IFC.RibbonItems.DataItem(STR_ASSEMBLY_PATH));
                }
            }

            // Items added after this call appear in the slide-out section shown when the panel is
            // expanded.
            panel.AddSlideOut();

            PushButtonData pb = PelteDex.OptionsPanel.RibbonItems.DataItem(STR_ASSEMBLY_PATH);
            panel.AddItem(pb);
        }
    }
}
