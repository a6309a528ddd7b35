/*
 * Builds the "Field of View" panel on the "Vis. Tools" tab. RibbonButtons2 makes its two buttons
 * from this assembly's file path, and they are added in that order.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Reflection;
using DevExpress.XtraEditors;
using System.Net.Sockets;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class FieldofViewPanel
    {
        /// <summary>
        /// Set once, when the class is first used: the full path of the loaded assembly file, which
        /// the button factories receive.
        /// </summary>
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel("Vis. Tools", "Field of View");

            // Button 1
            PushButtonData pbd1 = RibbonButtons2.CreateShowButton(STR_ASSEMBLY_PATH);
            PushButtonData pbd2 = RibbonButtons2.CreateHideButton(STR_ASSEMBLY_PATH);

            // Add new ribbon buttons
            panel.AddItem(pbd1);
            // Items show in the order they are added, so the button from CreateShowButton comes
            // before the one from CreateHideButton.
            panel.AddItem(pbd2);
            
      }
    }
}
