/*
 * Builds the "Collision" panel on the "Tab1" ribbon tab. It adds a detection button first, then
 * show, hide and clear buttons, then a general settings button. Each button is created from this
 * assembly's file path.
 */
using Autodesk.Revit.UI;
using System.Reflection;
using PelteDex.Features.CollisionDetection;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class CollisionDetectionPanel
    {
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel("Tab1", "Collision");

            panel.AddItem(RibbonButtonFactory3.CreateCollisionDetectionButton(STR_ASSEMBLY_PATH));
            PushButtonData pb_ShowSettingsCheck = Features.CollisionDetection.RibbonButtons.Show(STR_ASSEMBLY_PATH);
            PushButtonData pb_HideSettingsCheck = Features.CollisionDetection.RibbonButtons.Hide(STR_ASSEMBLY_PATH);
            PushButtonData pb_ClearSettingsCheck = Features.CollisionDetection.RibbonButtons.Clear(STR_ASSEMBLY_PATH);
            // Items appear on the panel in the order AddItem is called, so this sequence sets the
            // button layout.
            panel.AddItem(pb_ShowSettingsCheck);
            panel.AddItem(pb_HideSettingsCheck);
            panel.AddItem(pb_ClearSettingsCheck);

            PushButtonData pb_CheckSettings = RibbonButtonFactory3.CreateGeneralSettingsButton(STR_ASSEMBLY_PATH);
            panel.AddItem(pb_CheckSettings);
        }
    }
}
