/*
 * Adds one Revit ribbon panel to a named tab and fills it with seven command buttons: two vertical
 * stacks of three small buttons, then one standalone button. Any exception is caught and only its
 * message is written, so a failure here does not propagate to the caller.
 */
using System;
using PelteDex.CalviRix.Class;
using CalviRix.Class.Commands;
using Autodesk.Revit.UI;
using Properties = PelteDex.Properties;


namespace ALVOTIX.SyviBex.Ribbon.Panels;
public class InternalFunctionsPanel
{
    public static void CreatePanel(UIControlledApplication application,string tabName, string panelName, string _PathRibbon)
    {
        try
        {
            var assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;

            // The tab named by tabName must already exist for Revit to create the panel; otherwise
            // the exception goes to the catch below and no buttons are added.
            var ribbonPanel = application.CreateRibbonPanel(tabName, panelName);

            // Each button is built from its command type, a caption, small and large images and a
            // tooltip; these three share one column.
            PushButtonData associateFamilyParameterCommand = AECCommand<AssociateFamilyParameterCommand>.AsPushButtonData("Associate Family Parameter",Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
            PushButtonData upgradeFamilyCommand = AECCommand<UpgradeFamilyCommand>.AsPushButtonData("Upgrade Family", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
            PushButtonData updateParameterCommand = AECCommand<UpdateParameterCommand>.AsPushButtonData("Update Parameter", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
            ribbonPanel.AddStackedItems(associateFamilyParameterCommand, upgradeFamilyCommand, updateParameterCommand);

            PushButtonData addParametersCommand = AECCommand<AddParameterCommandNew>.AsPushButtonData("Add Parameter", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
            PushButtonData reorderFamilyParametersCommand = AECCommand<ReorderFamilyParametersCommand>.AsPushButtonData("Reorder Parameters", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
            PushButtonData updateFamilyCommand = AECCommand<UpdateFamilyCommand>.AsPushButtonData("Update Family", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
            // The second stack goes in its own column, to the right of the first.
            ribbonPanel.AddStackedItems(addParametersCommand, reorderFamilyParametersCommand, updateFamilyCommand);

            // The same large image fills both image slots and no tooltip is given, and AddItem
            // places it as a single full-height button.
            PushButtonData FamilyManager = AECCommand<FamilyManagerCommand>.AsPushButtonData("Family Manager", Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_x32, null);
            ribbonPanel.AddItem(FamilyManager);


        }
        catch (Exception ex)
        {
            // Items added before a failure stay on the ribbon, so the panel can end up only partly
            // filled.
            System.Console.WriteLine(ex.Message);
        }
    }
}
