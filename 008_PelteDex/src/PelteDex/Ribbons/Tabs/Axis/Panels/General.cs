/*
 * Builds the "General" panel on the "Vis. Tools" tab. Three factory-made buttons come first, then
 * an extra small button only when a current-user registry flag allows it. A help button goes last,
 * after the slide-out break. Every button gets this assembly's file path. If the registry key or
 * the "Admin" value is missing, or the value is not an integer, the extra button is skipped and
 * nothing fails.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Reflection;
using DevExpress.XtraEditors;
using Microsoft.Win32;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class General
    {
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel("Vis. Tools", "General");
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

            // Button 1  
            PushButtonData pbd1 = SelectorButtonFactory.CreateSelectorButton(STR_ASSEMBLY_PATH);
            panel.AddItem(pbd1);
            // Button 2
            PushButtonData pbd2 = RibbonButtons2.CreateCamera3DViewButton(STR_ASSEMBLY_PATH);
            panel.AddItem(pbd2);
            //Button 3
            PushButtonData pbd3 = UpdateButtonFactory.CreateUpdateButton(STR_ASSEMBLY_PATH);
            panel.AddItem(pbd3);
            
            // Global.registryPath can be null, and OpenSubKey throws on null, so an empty string
            // is passed instead; false opens the key read-only.
            var key = Registry.CurrentUser.OpenSubKey(Global.registryPath ?? string.Empty, false);
            if(key != null)
            {
                var value = key.GetValue("Admin");
                // Only a boxed int passes, as a registry DWORD does; a string value such as "1"
                // fails the type check.
                if(value != null && value is int)
                {
                    int iVisMode = (int)value;
                    // Only exactly 1 adds the button; 0 or any other number leaves it out.
                    if(iVisMode == 1)
                    {
                        //Button 66 Internal Only
                        PushButtonData pbd66 = SelectorButtonFactory.CreateSelectorSmallButton(STR_ASSEMBLY_PATH);
                        panel.AddItem(pbd66);
                    }
                }
            }

            //Add Drop Down Menu Button
            panel.AddSlideOut();

            //Button 19 - Help
            PushButtonData pbd4 = RibbonButtons2.CreateConfigWithHelpButton(STR_ASSEMBLY_PATH);
            // Items added after AddSlideOut go in the panel's expandable slide-out, not the main
            // row.
            panel.AddItem(pbd4);

        }

    }
}
