/*
 * Builds the Reports panel on the Asix ribbon tab with a single button from RibbonButtonFactory3.
 */
using System.Reflection;
using PelteDex.CommonFunctions;
using Autodesk.Revit.UI;
using PelteDex.Properties;
using PelteDex.Model;
using PelteDex.Business;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class ReportsPanel
    {
        /// <summary>
        /// The location of the running assembly, read once when the class is first used and handed
        /// to the button factory.
        /// </summary>
        public static string STR_ASSEMBLY_PATH = System.Reflection.Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, Autodesk.Revit.UI.UIControlledApplication application)
        {
            Autodesk.Revit.UI.RibbonPanel ribbonPanel = application.CreateRibbonPanel("Asix", "Reports");


            ribbonPanel.AddItem(RibbonButtonFactory3.CreateExportWordButton(STR_ASSEMBLY_PATH));
        }
    }
}
