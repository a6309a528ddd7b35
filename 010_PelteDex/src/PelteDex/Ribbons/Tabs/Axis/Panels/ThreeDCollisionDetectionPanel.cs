/*
 * Builds the 3D Collision Detection panel on the Asix ribbon tab. It adds a detection button from
 * RibbonButtonFactory3, then show, hide and clear buttons from the collision-detection feature,
 * then a settings button. Every button gets the running assembly's location as its path.
 */
using System.Reflection;
using PelteDex.CommonFunctions;
using Autodesk.Revit.UI;
using PelteDex.Properties;
using PelteDex.Model;
using PelteDex.Business;
using PelteDex.Features.CollisionDetection;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class ThreeDCollisionDetectionPanel
    {
        public static string STR_ASSEMBLY_PATH = System.Reflection.Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, Autodesk.Revit.UI.UIControlledApplication application)
        {
            Autodesk.Revit.UI.RibbonPanel ribbonPanel = application.CreateRibbonPanel("Asix", "3D Collision Detection");

            #region Collsion detection

            ribbonPanel.AddItem(RibbonButtonFactory3.CreateThreeDCollisionDetectionButton(STR_ASSEMBLY_PATH));
            // The show, hide and clear buttons are all created before any of them is added, so
            // they sit together on the panel right after the detection button.
            PushButtonData show = Features.CollisionDetection.RibbonButtons.Show(STR_ASSEMBLY_PATH);
            PushButtonData hide = Features.CollisionDetection.RibbonButtons.Hide(STR_ASSEMBLY_PATH);
            PushButtonData clear = Features.CollisionDetection.RibbonButtons.ClearTreeD(STR_ASSEMBLY_PATH);


            ribbonPanel.AddItem(show);
            ribbonPanel.AddItem(hide);
            ribbonPanel.AddItem(clear);
            // This settings button is added last, so it appears at the end of the panel.
            PushButtonData roomColision = RibbonButtonFactory3.CreateGeneralSettingsButton(STR_ASSEMBLY_PATH);
            ribbonPanel.AddItem(roomColision);
            #endregion
        }

    }
}
