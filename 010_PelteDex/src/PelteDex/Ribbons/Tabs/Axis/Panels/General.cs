/*
 * Builds the General panel on the Asix ribbon tab at add-in startup: it adds a shutdown item and a
 * factory-made button, then a third item only when a per-user registry setting turns it on.
 */
using Autodesk.Revit.DB.Analysis;
using Microsoft.Win32;
using System.Reflection;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class General
    {
        public static string STR_ASSEMBLY_PATH = System.Reflection.Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, Autodesk.Revit.UI.UIControlledApplication application)
        {
            Autodesk.Revit.UI.RibbonPanel ribbonPanel = application.CreateRibbonPanel("Asix", "General");

            string dllName = Assembly.GetExecutingAssembly().GetName().Name;

            #region Add Custom Buttons


            ribbonPanel.AddItem(ItemFactory.AddinShutdown(STR_ASSEMBLY_PATH));
            ribbonPanel.AddItem(RibbonButtonFactory.CreateButton(STR_ASSEMBLY_PATH));
            RegistryKey key = Registry.CurrentUser.OpenSubKey(Global.registryPath ?? string.Empty, false);
            if (key != null)
            {
                object value = key.GetValue("DevToolsOpenMode");
                // The extra item appears only when DevToolsOpenMode holds the integer 1, which is
                // how a registry DWORD reads back; a missing key, missing value, string value or
                // other number leaves it out.
                if (value != null && value is int && (int)value == 1)
                {
                    ribbonPanel.AddItem(ItemFactory.CollabrationAgent(STR_ASSEMBLY_PATH));
                }
            }

            #endregion
        }
    }
}
