/*
 * Builds the "Help" panel on the "Vis. Tools" tab. ButtonFactory makes each push button, and each
 * points at a DLL named after this assembly in the folder of _PathRibbon. Each button then gets
 * the same bitmap resource for its large and small image and an empty tooltip. A pulldown with
 * link icons is also prepared. Report An Issue and Instructions are added to the panel in that
 * order.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Reflection;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Net.Sockets;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class HelpPanel
    {
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            // The DLL path is the folder of _PathRibbon plus the assembly's simple name and
            // ".dll". For example, C:\Addins\Ribbon.dll with assembly PelteDex gives
            // C:\Addins\PelteDex.dll.
            RibbonPanel panel = application.CreateRibbonPanel("Vis. Tools", "Help");

            // Button 1
            PushButtonData pbd1 = ButtonFactory.CreateSettingsButton(System.IO.Path.GetDirectoryName(_PathRibbon) + "\\" + Assembly.GetExecutingAssembly().GetName().Name + ".dll", "Report An Issue");
            
            // GetHbitmap turns the resource bitmap into a GDI handle, and
            // CommonFunctions.Images.Get makes the button image from it. The same 32x32 resource
            // fills both the large and small slots.
            pbd1.LargeImage = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Report_An_Issue_Ribbon_btn1_32x32.GetHbitmap());
            pbd1.Image = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Report_An_Issue_Ribbon_btn1_32x32.GetHbitmap());
            // Clears the tooltip, so any tooltip text set by the factory is dropped.
            pbd1.ToolTip = "";

            // Button 20
            PushButtonData pbd20 = ButtonFactory.CreateAboutButton(System.IO.Path.GetDirectoryName(_PathRibbon) + "\\" + Assembly.GetExecutingAssembly().GetName().Name + ".dll", "Instructions");
            
            pbd20.LargeImage = CommonFunctions.Images.Get(PelteDex.Properties.Resources.generic_help_32x32.GetHbitmap());
            pbd20.Image = CommonFunctions.Images.Get(PelteDex.Properties.Resources.generic_help_32x32.GetHbitmap());
            pbd20.ToolTip = "";
            //Button 32
            PushButtonData pbd32 = ButtonFactory.CreateDocumentationButton(System.IO.Path.GetDirectoryName(_PathRibbon) + "\\" + Assembly.GetExecutingAssembly().GetName().Name + ".dll", "Website");

            pbd32.LargeImage = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            pbd32.Image = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            pbd32.ToolTip = "";
            
            //Create Pull Down Menu Button for Links To Axis
            PulldownButtonData pdb = new PulldownButtonData("Axis Links", "Axis Links");
            // The pulldown uses the same links icon as the Website button, in both sizes.
            pdb.LargeImage = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
            pdb.Image = CommonFunctions.Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());

            panel.AddItem(pbd1);
            panel.AddItem(pbd20);
      }
    }
}
