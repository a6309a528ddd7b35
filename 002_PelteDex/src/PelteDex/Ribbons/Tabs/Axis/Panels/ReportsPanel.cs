/*
 * Creates the SQL report panel, titled from Global.TAB_AXIS_SQL_REPORT_NAME, and adds its single
 * Export Word button built from the add-in assembly path.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    /// <summary>
    /// Browser panel for Ribbon
    /// </summary>
    public static class ReportsPanel
    {
        #region Create Browser Panel

        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            // Runs once per session, since the panel name must be unique on the tab.
            RibbonPanel axisSQLReportPanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_AXIS_SQL_REPORT_NAME);

            // Add item - Export Word
            axisSQLReportPanel.AddItem(global::RibbonButtons.CreateExportWordButton(STR_ASSEMBLY_PATH));
        }

        #endregion
    }
}
