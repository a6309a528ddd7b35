/*
 * Adds a "Site Designer" panel to the "Tab1" ribbon tab, holding one button built from this
 * assembly's file path.
 */
using Autodesk.Revit.UI;
using System.Reflection;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class AllaZa
    {
        /// <summary>
        /// File path of the assembly containing this class, read once when the class is first used.
        /// </summary>
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel("Tab1", "Site Designer");

            panel.AddItem(Features.SiteDesigner.RibbonButtons.Show(STR_ASSEMBLY_PATH));
        }
    }
}
