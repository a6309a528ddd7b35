/*
 * Creates the backup panel on the plugin's tab and adds the backup and restore buttons in that
 * order, both built from the add-in assembly path.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class Backup
    {
        #region Create Browser Panel

        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(UIControlledApplication application)
        {
            // The tab named by Global.TAB_NAME must already exist, because Revit creates panels
            // only on existing tabs.
            RibbonPanel axisBackupPanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_AXIS_BACKUP_NAME);

            {
                // Add item - Backup and Disaster Recovery
                axisBackupPanel.AddItem(global::RibbonButtons.CreateBackupButton(STR_ASSEMBLY_PATH));
                axisBackupPanel.AddItem(global::RibbonButtons.CreateRestoreButton(STR_ASSEMBLY_PATH));
            }
        }

        #endregion
    }
}
