/*
 * Creates the 3D collision detection panel with a launch button for the 3D check, followed by
 * Show, Hide and a 3D-specific clear button.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class ThreeDCollisionDetectionPanel
    {
        #region Create Browser Panel

        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel axisThreeDCollisionDetectionPanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_AXIS_3D_COLLISION_DETECTION_NAME);
            // Unlike CollisionDetectionPanel, this panel adds no 2D launch button.
            axisThreeDCollisionDetectionPanel.AddItem(global::RibbonButtons.CreateThreeDCollisionDetectionButton(STR_ASSEMBLY_PATH));

            var axisCollisionDetectionShowBtn = PelteDex.Features.CollisionDetection.RibbonButtons.Show(STR_ASSEMBLY_PATH);
            var axisCollisionDetectionHideBtn = PelteDex.Features.CollisionDetection.RibbonButtons.Hide(STR_ASSEMBLY_PATH);
            // Show and Hide come from the same factory calls as the 2D panel, but clearing uses
            // ClearTreeD instead of Clear.
            var axisCollisionDetectionClearBtn = PelteDex.Features.CollisionDetection.RibbonButtons.ClearTreeD(STR_ASSEMBLY_PATH);

            // The panel order is 3D launch, Show, Hide, clear.
            axisThreeDCollisionDetectionPanel.AddItem(axisCollisionDetectionShowBtn);
            axisThreeDCollisionDetectionPanel.AddItem(axisCollisionDetectionHideBtn);
            axisThreeDCollisionDetectionPanel.AddItem(axisCollisionDetectionClearBtn);
        }

        #endregion

    }
}
