/*
 * Builds one Revit ribbon panel under a given tab and fills it with seven push buttons, each bound
 * to an external command class in the add-in's own assembly. CreatePanel does all of this in one
 * static call. It derives the DLL path from the directory of _PathRibbon and the running
 * assembly's name, and describes each button with PushButtonData. It then puts six buttons into
 * two three-high stacks and adds the last as a standalone button. The tab is not created here, so
 * it must already exist, and any failure is only written to the console.
 */
using Autodesk.Revit.UI;
using System;
using System.Drawing;
using System.IO;

namespace ALVOTIX.SyviBex.Ribbon.Panels
{
    public class InternalFunctionsPanel
    {
        public static void CreatePanel(UIControlledApplication application, string tabName, string panelName, string _PathRibbon)
        {
            try
            {
                // The DLL path is built from this name, so the button targets are resolved as a
                // DLL whose file name equals the assembly name. For example, assembly A with
                // _PathRibbon in folder D gives D\A.dll.
                string moduleName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                // Revit throws here if the tab does not exist or the tab already has a panel with
                // this name. In that case the catch below leaves no buttons created.
                RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName, panelName);
                // The first argument is the internal button name, which must be unique within the
                // panel, and the second is the visible text. The fourth is the full name of the
                // IExternalCommand class that Revit loads from the DLL on click. The small Image
                // is what shows inside a stack.
                PushButtonData pbData01 = new PushButtonData(
                    "cmdRibbonAddParameter",
                    "cmdRibbonAddParameter",
                    Path.GetDirectoryName(_PathRibbon) + @"\" + moduleName + ".dll",
                    "PelteDex.Command_UserListParameter")
                {
                    ToolTip = "cmdRibbonAddParameter",
                    LongDescription = "cmdRibbonAddParameter",
                    Image = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap()),
                    LargeImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap()),
                    ToolTipImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap()),
                };

                // AvailabilityClassName names the command class itself, so that class must also
                // implement IExternalCommandAvailability. Revit queries it to decide when this
                // button is enabled.
                PushButtonData pbData02 = new PushButtonData(
                    "cmdRibbonRenameWorksets",
                    "cmdRibbonRenameWorksets",
                    Path.GetDirectoryName(_PathRibbon) + @"\" + moduleName + ".dll",
                    "PelteDex.Command_RenameWorksets")
                {
                    ToolTip = "cmdRibbonRenameWorksets",
                    LongDescription = "cmdRibbonRenameWorksets",
                    AvailabilityClassName="PelteDex.Command_RenameWorksets",
                    Image = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap()),
                    LargeImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap()),
                    ToolTipImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap()),
                };

                PushButtonData pbData03 = new PushButtonData(
                    "cmdRibbonExportPlanillaSync",
                    "cmdRibbonExportPlanillaSync",
                    Path.GetDirectoryName(_PathRibbon) + @"\" + moduleName + ".dll",
                    "PelteDex.Command_ExportExcelUserList")
                {
                    ToolTip = "cmdRibbonExportPlanillaSync",
                    LongDescription = "cmdRibbonExportPlanillaSync",
                    Image = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap()),
                    LargeImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap()),
                    ToolTipImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap()),
                };

                PushButtonData pbData04 = new PushButtonData(
                    "cmdRibbonImportPlanillaSync",
                    "cmdRibbonImportPlanillaSync",
                    Path.GetDirectoryName(_PathRibbon) + @"\" + moduleName + ".dll",
                    "PelteDex.Command_ImportExcelUserList")
                {
                    ToolTip = "cmdRibbonImportPlanillaSync",
                    LongDescription = "cmdRibbonImportPlanillaSync",
                    Image = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap()),
                    LargeImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap()),
                    ToolTipImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap()),
                };

                PushButtonData pbData05 = new PushButtonData(
                    "cmdRibbonExportUserList",
                    "cmdRibbonExportUserList",
                    Path.GetDirectoryName(_PathRibbon) + @"\" + moduleName + ".dll",
                    "PelteDex.Command_ExportExcelGridsLevels")
                {
                    ToolTip = "cmdRibbonExportUserList",
                    LongDescription = "cmdRibbonExportUserList",
                    Image = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap()),
                    LargeImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap()),
                    ToolTipImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap()),
                };

                PushButtonData pbData06 = new PushButtonData(
                    "cmdRibbonImportUserList",
                    "cmdRibbonImportUserList",
                    Path.GetDirectoryName(_PathRibbon) + @"\" + moduleName + ".dll",
                    "PelteDex.Command_ImportExcelGridsLevels")
                {
                    ToolTip = "cmdRibbonImportUserList",
                    LongDescription = "cmdRibbonImportUserList",
                    Image = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x16.GetHbitmap()),
                    LargeImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_x32.GetHbitmap()),
                    ToolTipImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.SyviBex_Tooltip.GetHbitmap()),
                };

                // This is the only button without a ToolTipImage. It uses the same resource for
                // both sizes because it is added alone and shown at large size.
                PushButtonData pbData08 = new PushButtonData(
                    "cmdRibbonAzstoragetxt",
                    "cmdRibbonAzstoragetxt",
                    Path.GetDirectoryName(_PathRibbon) + @"\" + moduleName + ".dll",
                    "PelteDex.Command_AzStorageTxTvK")
                {
                    ToolTip = "cmdRibbonAzstoragetxt",
                    LongDescription = "cmdRibbonAzstoragetxt",
                    Image = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.azure32.GetHbitmap()),
                    LargeImage = CalviRix.Utils.GetImage(PelteDex.Properties.Resources.azure32.GetHbitmap()),
                };



                // AddStackedItems accepts two or three items and stacks them vertically in one
                // column, with argument order giving top-to-bottom order. So 01 to 03 form the
                // first column and 04 to 06 the second.
                ribbonPanel.AddStackedItems(pbData01, pbData02, pbData03);
                ribbonPanel.AddStackedItems(pbData04, pbData05, pbData06);
                // Added on its own, this button fills the panel's full height and displays its
                // LargeImage.
                ribbonPanel.AddItem(pbData08);
            }
            catch (Exception ex)
            {
                // Any exception is written to the console and swallowed, so CreatePanel always
                // returns normally. Items added before the failure stay on the panel.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
