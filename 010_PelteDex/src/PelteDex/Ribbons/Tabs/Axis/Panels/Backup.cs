/*
 * Builds the Backup Manager panel on the Axis Tools tab, holding a backup and a restore button
 * made by RibbonButtonFactory3.
 */
using Autodesk.Revit.UI;
using System.Reflection;
using TelnoBex;
using Color = Autodesk.Revit.DB.Color;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    // ------------------------------------
    public static class Backup
    {
        #region public class members...
        // ------------------------------------
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        // ------------------------------------
        #endregion

        #region public static class methods...
        // ------------------------------------
        public static void CreatePanel(Autodesk.Revit.UI.UIControlledApplication application)
        {
            // The panel goes on the Axis Tools tab, which must already exist; the buttons are
            // placed in the order they are added, backup first, then restore.
            RibbonPanel rp = application.CreateRibbonPanel("Axis Tools", "Backup Manager");
            rp.AddItem(RibbonButtonFactory3.CreateBackupButton(STR_ASSEMBLY_PATH));
            rp.AddItem(RibbonButtonFactory3.CreateRestoreButton(STR_ASSEMBLY_PATH));
        }

        // ------------------------------------
        #endregion
    } // end class
} // end namespace
