/*
 * Creates the 3D camera view panel and fills it with three buttons from the shared RibbonButtons
 * factory.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    /// <summary>
    /// Browser panel for Ribbon
    /// </summary>
    public static class CameraViews3DPanel
    {
        #region Create Browser Panel

        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            // Revit rejects a second panel with the same name on a tab, so this method runs once
            // per session.
            RibbonPanel axisCameraViews3DPanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_AXIS_CAMERAVIEWS3D_NAME);

            // Add item - Lock
            PushButtonData axisLockBtn = global::RibbonButtons.CreateLockButton(STR_ASSEMBLY_PATH);

            // Add item - Unlock
            PushButtonData axisUnlockBtn = global::RibbonButtons.CreateUnlockButton(STR_ASSEMBLY_PATH);

            // Add item - 3D camera view
            axisCameraViews3DPanel.AddItem(global::RibbonButtons.CreateThreeDCameraViewButton(STR_ASSEMBLY_PATH));
            // The lock and unlock buttons are built first but added after the 3D camera view
            // button, so the panel order is camera view, lock, unlock.
            axisCameraViews3DPanel.AddItem(axisLockBtn);
            axisCameraViews3DPanel.AddItem(axisUnlockBtn);
        }

        #endregion
    }

}
