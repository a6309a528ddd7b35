/*
 * Builds one Revit ribbon panel on an existing tab and fills it with seven command buttons: two
 * vertical stacks of three and one full-size button. Each button's data comes from its command
 * type's AsPushButtonData helper, given a caption plus shared image and tooltip resources. Any
 * exception while building is caught and only its message is written to the console, so a failure
 * part-way leaves the items already added in place.
 */
using System;
using System.Reflection;
using CalviRix.Class.Commands;
using Autodesk.Revit.UI;

namespace ALVOTIX.SyviBex.Ribbon.Panels
{
    public class InternalFunctionsPanel
    {
        public static void CreatePanel(UIControlledApplication application, string tabName, string panelName, string _PathRibbon)
        {
            try
            {
                string tabName2 = Assembly.GetExecutingAssembly().GetName().Name;

                // The tab named tabName must already exist; otherwise Revit throws here and the
                // catch skips every button.
                RibbonPanel panel = application.CreateRibbonPanel(tabName, panelName);
                // The newline characters in each caption split the button label across lines.
                PushButtonData data = AssociateFamilyParameterCommand.AsPushButtonData(
                      "Associate\nFamily\nParameter",
                      PelteDex.Properties.Resources.SyviBex_x16,
                      PelteDex.Properties.Resources.SyviBex_x32,
                      PelteDex.Properties.Resources.SyviBex_Tooltip);

                PushButtonData data1 = UpgradeFamilyCommand.AsPushButtonData(
                      "Upgrade\nFamily",
                      PelteDex.Properties.Resources.SyviBex_x16,
                      PelteDex.Properties.Resources.SyviBex_x32,
                      PelteDex.Properties.Resources.SyviBex_Tooltip);


                PushButtonData data2 = UpdateParameterCommand.AsPushButtonData(
                      "Update\nParameter",
                      PelteDex.Properties.Resources.SyviBex_x16,
                      PelteDex.Properties.Resources.SyviBex_x32,
                      PelteDex.Properties.Resources.SyviBex_Tooltip);

                // Revit stacks two or three items per call, so the six small buttons go in as two
                // groups of three.
                panel.AddStackedItems(data, data1, data2);



                PushButtonData data3 = AddParameterCommandNew.AsPushButtonData(
                     "Add\nParameter",
                     PelteDex.Properties.Resources.SyviBex_x16,
                     PelteDex.Properties.Resources.SyviBex_x32,
                     PelteDex.Properties.Resources.SyviBex_Tooltip);

                PushButtonData data4 = ReorderFamilyParametersCommand.AsPushButtonData(
                     "Reorder\nFamily Parameters",
                     PelteDex.Properties.Resources.SyviBex_x16,
                     PelteDex.Properties.Resources.SyviBex_x32,
                     PelteDex.Properties.Resources.SyviBex_Tooltip);



                PushButtonData data5 = UpdateFamilyCommand.AsPushButtonData(
                  "Update\nFamily",
                  PelteDex.Properties.Resources.SyviBex_x16,
                  PelteDex.Properties.Resources.SyviBex_x32,
                  PelteDex.Properties.Resources.SyviBex_Tooltip);


                panel.AddStackedItems(data3, data4, data5);


                // This button stands alone at full size, so the 32-pixel image fills both image
                // slots and no tooltip is passed.
                PushButtonData data6 = FamilyManagerCommand.AsPushButtonData(
                     "Family Manager",
                     PelteDex.Properties.Resources.SyviBex_x32,
                     PelteDex.Properties.Resources.SyviBex_x32,
                     null);

                panel.AddItem(data6);

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
          
        }
    }
}
