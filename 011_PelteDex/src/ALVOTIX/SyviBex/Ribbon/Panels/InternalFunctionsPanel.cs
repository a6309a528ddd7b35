/*
 * Builds a Revit ribbon panel on an existing tab and fills it with seven push buttons for family
 * commands, in two vertical stacks of three followed by one standalone button. Each button comes
 * from Class.AECCommand<T>.AsPushButtonData, which takes a label plus small and large images and a
 * tooltip, all shared here. Any exception during creation is caught and written to the console and
 * is not passed on to the caller, so a failure can leave the panel partly built.
 */
using Autodesk.Revit.UI;
using System;
using System.Reflection;
using PelteDex.CalviRix;
using PelteDex.Properties;

namespace ALVOTIX.SyviBex.Ribbon.Panels
{
    public class InternalFunctionsPanel
    {

        public static void CreatePanel(UIControlledApplication application, string tabName, string panelName, string _PathRibbon)
        {
            try
            {
                var assemblyName = Assembly.GetExecutingAssembly().GetName().Name;

                // The tab named by tabName must already exist; if it does not, Revit throws and
                // the catch below ends the method before any button is added.
                RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName, panelName);

                // Create buttons.
                var AddParameter = Class.AECCommand<CalviRix.Class.Commands.AssociateFamilyParameterCommand>
                    .AsPushButtonData("Add Family Param (Old)",
                        Resources.SyviBex_x16,
                        Resources.SyviBex_x32,
                        Resources.SyviBex_Tooltip);

                var UpgradeFamily = Class.AECCommand<CalviRix.Class.Commands.UpgradeFamilyCommand>
                    .AsPushButtonData("Upgrade Family Version",
                        Resources.SyviBex_x16,
                        Resources.SyviBex_x32,
                        Resources.SyviBex_Tooltip);

                var UpdateParam = Class.AECCommand<CalviRix.Class.Commands.UpdateParameterCommand>
                    .AsPushButtonData("Update Param to Family",
                        Resources.SyviBex_x16,
                        Resources.SyviBex_x32,
                        Resources.SyviBex_Tooltip);

                // Three items given to AddStackedItems share one column, top to bottom in argument
                // order.
                ribbonPanel.AddStackedItems(AddParameter, UpgradeFamily, UpdateParam);

                var NewParameterCommand = Class.AECCommand<CalviRix.Class.Commands.AddParameterCommandNew>
                    .AsPushButtonData("Add Family Param (Beta)",
                    Resources.SyviBex_x16,
                    Resources.SyviBex_x32,
                    Resources.SyviBex_Tooltip);

                var ReorderParameters = Class.AECCommand<CalviRix.Class.Commands.ReorderFamilyParametersCommand>
                    .AsPushButtonData("Reorder Family Parameters",
                        Resources.SyviBex_x16,
                        Resources.SyviBex_x32,
                        Resources.SyviBex_Tooltip);

                var UpdateFamily = Class.AECCommand<CalviRix.Class.Commands.UpdateFamilyCommand>
                    .AsPushButtonData("Update Exported Family",
                        Resources.SyviBex_x16,
                        Resources.SyviBex_x32,
                        Resources.SyviBex_Tooltip);

                ribbonPanel.AddStackedItems(NewParameterCommand, ReorderParameters, UpdateFamily);

                // Passes the 32-pixel image for both image sizes and no tooltip.
                var FamilyManager = Class.AECCommand<CalviRix.Class.Commands.FamilyManagerCommand>
                    .AsPushButtonData("Family Manager",
                        Resources.SyviBex_x32,
                        Resources.SyviBex_x32,
                        null);

                // Added on its own after the two stacks, so it sits to their right as a single
                // button.
                ribbonPanel.AddItem(FamilyManager);




            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }


        }
    }
}
