/*
 * Creates the collision detection panel with launch buttons for the 2D and 3D checks, then adds
 * Show, Hide and Clear buttons from the feature's own RibbonButtons class.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class CollisionDetectionPanel
    {
        #region Create Browser Panel

        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel axisCollisionDetectionPanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_AXIS_COLLISION_DETECTION_NAME);
            {
                // global:: binds to the RibbonButtons class declared outside any namespace, which
                // is a different type from the feature's RibbonButtons used below.
                axisCollisionDetectionPanel.AddItem(global::RibbonButtons.CreateCollisionDetectionButton(STR_ASSEMBLY_PATH));
                axisCollisionDetectionPanel.AddItem(global::RibbonButtons.CreateThreeDCollisionDetectionButton(STR_ASSEMBLY_PATH));

                // All three buttons are built before any is added, and they appear on the panel in
                // the order Show, Hide, Clear.
                var axisCollisionDetectionShowBtn = PelteDex.Features.CollisionDetection.RibbonButtons.Show(STR_ASSEMBLY_PATH);
                var axisCollisionDetectionHideBtn = PelteDex.Features.CollisionDetection.RibbonButtons.Hide(STR_ASSEMBLY_PATH);
                var axisCollisionDetectionClearBtn = PelteDex.Features.CollisionDetection.RibbonButtons.Clear(STR_ASSEMBLY_PATH);

                axisCollisionDetectionPanel.AddItem(axisCollisionDetectionShowBtn);
                axisCollisionDetectionPanel.AddItem(axisCollisionDetectionHideBtn);
                axisCollisionDetectionPanel.AddItem(axisCollisionDetectionClearBtn);
            }
        }

        #endregion

    }
}
