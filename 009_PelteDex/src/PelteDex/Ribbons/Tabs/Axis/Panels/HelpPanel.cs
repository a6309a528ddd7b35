/*
 * Builds the Help ribbon panel on the Axis tab. The assembly path for its buttons is rebuilt from
 * three parts: the directory of _PathRibbon, this assembly's name and the DLL extension. Each
 * button's data comes from its own factory and is given a resource name. It then gets large and
 * small icons from bitmap resources and an empty tooltip. The documentation and licensing buttons
 * are then added to the panel in that order.
 */
using AdWindows;
using Autodesk.Revit.UI;
using PelteDex.Ribbons.Tabs.Axis.Panels;
using DevExpress.Internal;
using DevExpress.Utils.HtmlFormatting.Tags;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Windows;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{

    public static class HelpPanel
    {
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel panel = application.CreateRibbonPanel(Properties.Resources.AxisRibbon, Properties.Resources.Help);

            // Create button and add to panel
            string assemblyPath = Path.GetDirectoryName(_PathRibbon) + Global.slash + Assembly.GetExecutingAssembly().GetName().Name + Global.dllExtension;
            // The factory receives the rebuilt path and a localized resource string, so both the
            // command location and the label come from this method.
            PushButtonData buttonHelpDocumentation = HelpLicensingDocs.RibbonItems.DataItem(assemblyPath, Properties.Resources.HelpDocumentation);
            // GetHbitmap creates a new GDI bitmap handle on each call, so the large and small
            // images are each converted from their own handle.
            buttonHelpDocumentation.LargeImage = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Report_A_Problem_32x32_yellow.GetHbitmap());
            buttonHelpDocumentation.Image = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Report_A_Problem_32x32_yellow.GetHbitmap());
            // Clearing the tooltip means hovering shows no description text for this button.
            buttonHelpDocumentation.ToolTip = string.Empty;
           
            PushButtonData buttonHelpLicensing = PelteDex.Licensing.RibbonItems.DataItem(assemblyPath, Properties.Resources.HelpLicensing);
            buttonHelpLicensing.LargeImage = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Help_32x32_yellow.GetHbitmap());
            buttonHelpLicensing.Image = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Help_32x32_yellow.GetHbitmap());
            buttonHelpLicensing.ToolTip = string.Empty;

            PushButtonData buttonHelpAxisLinks = OfficialLinks.RibbonItems.DataItem(assemblyPath, Properties.Resources.HelpOfficial);
            buttonHelpAxisLinks.LargeImage = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            buttonHelpAxisLinks.Image = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            buttonHelpAxisLinks.ToolTip = string.Empty;

            PulldownButtonData pbdLinks = new PulldownButtonData(Properties.Resources.HelpLinks, Properties.Resources.HelpLinks);
            pbdLinks.LargeImage = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            pbdLinks.Image = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());


            // The order of the AddItem calls sets the order of the buttons on the panel.
            panel.AddItem(buttonHelpDocumentation);
            panel.AddItem(buttonHelpLicensing);
        }
    }
}
