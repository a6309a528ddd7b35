/*
 * Creates the help panel, titled from Global.TAB_BELVONIA_NAME, with a Report a Problem button and
 * a Show Help button. RibbonButtonFactory builds each button from the plugin's HTML folder path,
 * and each gets a 32x32 icon.
 */
using System.IO;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class HelpPanel
    {
        #region Create Browser Panel

        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel axisHelpPanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_BELVONIA_NAME);
            // Joins the directory of _PathRibbon, the assembly name and Browser\html\, keeping a
            // trailing backslash. For example, _PathRibbon D:\R\x.addin with assembly name
            // PelteDex gives D:\R\PelteDex\Browser\html\.
            string helpHtmlPath = Path.GetDirectoryName(_PathRibbon) + @"\" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + @"\Browser\html\";

            // Add item - Report a Problem
            PushButtonData axisReportAProblemBtn = RibbonButtonFactory.CreateSimpleButton(helpHtmlPath, Global.TAB_AXIS_REPORT_A_PROBLEM_NAME);
            // LargeImage and Image both get the same 32x32 resource, converted through Images.Get
            // from a GDI bitmap handle.
            axisReportAProblemBtn.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Report_A_Problem_32x32_yellow.GetHbitmap());
            axisReportAProblemBtn.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Report_A_Problem_32x32_yellow.GetHbitmap());
            // An empty string replaces whatever tooltip the factory gave.
            axisReportAProblemBtn.ToolTip = string.Empty;

            // Add item - Show Help
            PushButtonData axisReShowHelpBtn = RibbonButtonFactory.CreateTooltipButton(helpHtmlPath, Global.TAB_AXIS_SHOW_HELP_NAME);            
            // Show Help follows the same pattern with the help icon and an empty tooltip.
            axisReShowHelpBtn.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Help_32x32_yellow.GetHbitmap());
            axisReShowHelpBtn.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Help_32x32_yellow.GetHbitmap());
            axisReShowHelpBtn.ToolTip = string.Empty;

            PushButtonData axisReShowWorkfFlowHelpBtn = RibbonButtonFactory.CreateDetailedButton(helpHtmlPath, Global.TAB_AXIS_SHOW_WORKFLOW_HELP_NAME);
            axisReShowWorkfFlowHelpBtn.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            axisReShowWorkfFlowHelpBtn.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            axisReShowWorkfFlowHelpBtn.ToolTip = string.Empty;

            //PulldownButtonData
            PulldownButtonData PulldownButtonData_link = new PulldownButtonData("ifc", "ifc");
            PulldownButtonData_link.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            PulldownButtonData_link.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());


            {
                // The panel shows Report a Problem first, then Show Help.
                axisHelpPanel.AddItem(axisReportAProblemBtn);
                axisHelpPanel.AddItem(axisReShowHelpBtn);
            }
        }

        #endregion
    }
}
