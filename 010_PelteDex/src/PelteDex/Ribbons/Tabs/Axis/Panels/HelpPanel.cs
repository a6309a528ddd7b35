/*
 * Builds the Help panel on the Asix ribbon tab. It creates push buttons bound to named command
 * classes in this add-in's DLL, and gives each one a bundled bitmap and an empty tooltip. Three
 * different factory helpers create the buttons. Only the report and help buttons are placed on the
 * panel, in that order.
 */
using System.IO;
using System.Reflection;
using PelteDex.CommonFunctions;
using Autodesk.Revit.UI;
using PelteDex.Properties;
using System.Drawing;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class HelpPanel
    {
        public static string STR_ASSEMBLY_PATH = System.Reflection.Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, Autodesk.Revit.UI.UIControlledApplication application)
        {
            Autodesk.Revit.UI.RibbonPanel ribbonPanel = application.CreateRibbonPanel("Asix", "Help");
            // The DLL path is the folder of _PathRibbon plus the running assembly's name and
            // ".dll". For example, a _PathRibbon of C:\Addins\R.dll with an assembly named X gives
            // C:\Addins\X.dll. The command class must therefore be in a DLL of that name in that
            // folder.
            PushButtonData buttonData = RibbonButtonFactory2.CreateSimpleButton(Path.GetDirectoryName(_PathRibbon) + @"\" + Assembly.GetExecutingAssembly().GetName().Name + ".dll", "BelvoNia.ReportProblem");
            // The same 32x32 bitmap is converted for both the large and the small image, so the
            // small slot shows the 32-pixel picture.
            buttonData.LargeImage = Images.Get(Properties.Resources.Report_A_Problem_32x32_yellow.GetHbitmap());
            buttonData.Image = Images.Get(Properties.Resources.Report_A_Problem_32x32_yellow.GetHbitmap());
            buttonData.ToolTip = string.Empty;


            PushButtonData buttonData1 = RibbonButtonFactory2.CreateButtonWithTooltip(Path.GetDirectoryName(_PathRibbon) + @"\" + Assembly.GetExecutingAssembly().GetName().Name + ".dll", "BelvoNia.Help");
            buttonData1.LargeImage = Images.Get(Properties.Resources.Help_32x32_yellow.GetHbitmap());
            buttonData1.Image = Images.Get(Properties.Resources.Help_32x32_yellow.GetHbitmap());
            buttonData1.ToolTip = string.Empty;


            PushButtonData buttonData2 = RibbonButtonFactory2.CreateDescribedButton(Path.GetDirectoryName(_PathRibbon) + @"\" + Assembly.GetExecutingAssembly().GetName().Name + ".dll", "BelvoNia.EPIC");
            buttonData2.LargeImage = Images.Get(Properties.Resources.Links_32x32.GetHbitmap());
            buttonData2.Image = Images.Get(Properties.Resources.Links_32x32.GetHbitmap());
            buttonData2.ToolTip = string.Empty;


            PulldownButtonData pb = new PulldownButtonData("Online Videos", "Online Videos");
            pb.LargeImage = Images.Get(Properties.Resources.Links_32x32.GetHbitmap());
            pb.Image = Images.Get(Properties.Resources.Links_32x32.GetHbitmap());


            // Items appear on the panel left to right in the order they are added.
            ribbonPanel.AddItem(buttonData);
            ribbonPanel.AddItem(buttonData1);
        }
    }
}
