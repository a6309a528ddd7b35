/*
 * Creates the field-of-view panel and adds a Show and a Hide button, in that order, both built
 * from the add-in assembly path by the shared RibbonButtons factory.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    /// <summary>
    /// Browser panel for Ribbon
    /// </summary>
    public static class FieldofViewPanel
    {
        #region Create Browser Panel

        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            // The panel title comes from Global.TAB_AXIS_FIELD_OF_VIEW_NAME and must be unique on
            // the tab, so CreatePanel is called once.
            RibbonPanel axisFOVControlPanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_AXIS_FIELD_OF_VIEW_NAME);

            // Add item - Show
            PushButtonData axisFOVShowBtn = global::RibbonButtons.CreateShowButton(STR_ASSEMBLY_PATH);

            // Add item - Hide
            PushButtonData axisFOVHideBtn = global::RibbonButtons.CreateHideButton(STR_ASSEMBLY_PATH);

            axisFOVControlPanel.AddItem(axisFOVShowBtn);
            axisFOVControlPanel.AddItem(axisFOVHideBtn);
        }

        #endregion
    }
}
