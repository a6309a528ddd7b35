/*
 * Builds the "Field of View" panel on the "Tab1" ribbon tab with a show button followed by a hide
 * button.
 */
using Autodesk.Revit.UI;
using System.Reflection;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class FieldofViewPanel
    {
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel("Tab1", "Field of View");


            PushButtonData button_FieldOfView = RibbonButtonFactory3.CreateShowButton(STR_ASSEMBLY_PATH);
            // Created by the hide factory and added second, so it sits after the show button on
            // the panel.
            PushButtonData button_Generate = RibbonButtonFactory3.CreateHideButton(STR_ASSEMBLY_PATH);
            panel.AddItem(button_FieldOfView);
            panel.AddItem(button_Generate);
        }
    }
}
