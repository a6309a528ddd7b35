/*
 * Builds the 3D Views panel on the Axis Tools tab with a camera view button, lock and unlock
 * buttons and a general settings button, all made by RibbonButtonFactory3 from this class's
 * assembly path.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Reflection;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    using PelteDex.RenraBex;
    using TelnoBex;
    using TelnoBex.Classes;
    using DevExpress.Utils;

    // ------------------------------------
    public static class CameraViews3DPanel
    {
        #region public class members...
        // ------------------------------------
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        // ------------------------------------
        #endregion

        #region public static class methods...
        // ------------------------------------
        public static void CreatePanel(string _PathRibbon, Autodesk.Revit.UI.UIControlledApplication application)
        {
            // The tab named here must already exist, so CreateAxisRibbonTab creates it before
            // calling this method.
            RibbonPanel STR_RIBBON_AXIS_3DVIEWS = application.CreateRibbonPanel("Axis Tools", "3D Views");
            PushButtonData lockButton = RibbonButtonFactory3.CreateLockButton(STR_ASSEMBLY_PATH);
            PushButtonData unlockButton = RibbonButtonFactory3.CreateUnlockButton(STR_ASSEMBLY_PATH);
            // The lock and unlock buttons are built first but added after the camera view button,
            // so the panel reads view, lock, unlock, then settings.
            STR_RIBBON_AXIS_3DVIEWS.AddItem(RibbonButtonFactory3.CreateCameraView3dButton(STR_ASSEMBLY_PATH));
            STR_RIBBON_AXIS_3DVIEWS.AddItem(lockButton);
            STR_RIBBON_AXIS_3DVIEWS.AddItem(unlockButton);

            // The alternate general settings button is added last, as the fourth and final item on
            // the panel.
            PushButtonData generalSettingsButton = RibbonButtonFactory3.CreateGeneralSettingsAltButton(STR_ASSEMBLY_PATH);
            STR_RIBBON_AXIS_3DVIEWS.AddItem(generalSettingsButton);
        }

        // ------------------------------------
        #endregion
    } // end class
} // end namespace
