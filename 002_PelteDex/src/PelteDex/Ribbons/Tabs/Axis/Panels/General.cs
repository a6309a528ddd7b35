/*
 * Creates the General panel with product selector, update and settings buttons. It adds a product
 * selector list button only when a current-user registry value grants access.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class General
    {
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_AXIS_GENERAL_NAME);

            panel.AddItem(ProductSelectorButtonFactory.CreateProductSelectorButton(STR_ASSEMBLY_PATH));
            panel.AddItem(ButtonFactory2.CreateUpdateButtonData(STR_ASSEMBLY_PATH));
            panel.AddItem(ButtonFactory.CreateSettingsButton(STR_ASSEMBLY_PATH));

            // Opens the key read-only. A null registryPath falls back to an empty subkey name, and
            // a missing key leaves out the list button.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(Global.registryPath ?? string.Empty, false);
            if (key != null)
            {
                object pluginAccess = key.GetValue(Global.registryAccess);
                // Only a DWORD read back as the int 1 counts; a string "1" or any other number
                // leaves the button out.
                if (pluginAccess != null && pluginAccess is int && (int)pluginAccess == 1)
                {
                    panel.AddItem(ProductSelectorButtonFactory.CreateProductSelectorListButton(STR_ASSEMBLY_PATH));
                }
            }

        }
    }
}
