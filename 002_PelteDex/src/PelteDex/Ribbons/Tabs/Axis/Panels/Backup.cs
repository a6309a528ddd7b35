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
            // The panel sits on the shared tab under the name held in Global.
            RibbonPanel axisAdvancePanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_AXIS_BACKUP_NAME);

            {
                // Add item - Backup and Disaster Recovery
                axisAdvancePanel.AddItem(global::RibbonButtons.CreateBackupButton(STR_ASSEMBLY_PATH));
                // Restore is added after Backup, so it appears to the right of Backup.
                axisAdvancePanel.AddItem(global::RibbonButtons.CreateRestoreButton(STR_ASSEMBLY_PATH));
            }
        }

        #endregion
    }
}
