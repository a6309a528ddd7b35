/*
 * Builds one Revit ribbon panel of seven command buttons during add-in startup: two vertical
 * stacks of three small buttons, then one full-size button. Each button's data comes from a static
 * AsPushButtonData helper on its command class, given an internal name, the two icon sizes and a
 * tooltip. Any failure is caught and logged, so startup goes on.
 */
using Autodesk.Revit.UI;
using CalviRix.Class.Commands;
using Newtonsoft.Json;
using System;
using System.Reflection;
using System.Windows;

namespace ALVOTIX.SyviBex.Ribbon.Panels
{
    public class InternalFunctionsPanel
    {

        public static void CreatePanel(UIControlledApplication application
            , string tabName, string panelName, string _PathRibbon)
        {
            try
            {
                string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                // Revit throws here if tabName does not already exist or the panel name is already
                // used on that tab; the catch below absorbs it and no buttons are added.
                var FamilyGroup = application.CreateRibbonPanel(tabName, panelName);

                // The first string is the button's internal name; Revit requires these to be
                // unique within the panel, so each of the seven differs.
                var pushBtnData = AssociateFamilyParameterCommand.AsPushButtonData("click_associate_fam_param", PelteDex.Properties.Resources.SyviBex_x16, PelteDex.Properties.Resources.SyviBex_x32, PelteDex.Properties.Resources.SyviBex_Tooltip);

                var pushBtnDataSync = UpgradeFamilyCommand.AsPushButtonData("click_update_data_fam_param", PelteDex.Properties.Resources.SyviBex_x16, PelteDex.Properties.Resources.SyviBex_x32, PelteDex.Properties.Resources.SyviBex_Tooltip);

                var pushBtnDataUpdateParamFam = UpdateParameterCommand.AsPushButtonData("click_update_param_fam"
                    , PelteDex.Properties.Resources.SyviBex_x16
                    , PelteDex.Properties.Resources.SyviBex_x32
                    , PelteDex.Properties.Resources.SyviBex_Tooltip);

                // Passing three items to AddStackedItems places them one above another in a single
                // ribbon slot, which shows the small icons.
                FamilyGroup.AddStackedItems(pushBtnData
                    , pushBtnDataSync
                    , pushBtnDataUpdateParamFam);

                var pushBtnDataAddTypeFamParameter = AddParameterCommandNew.AsPushButtonData("click_add_type_fam_param",
                    PelteDex.Properties.Resources.SyviBex_x16,
                    PelteDex.Properties.Resources.SyviBex_x32,
                    PelteDex.Properties.Resources.SyviBex_Tooltip);

                var pushBtnDataReorderFamPara = ReorderFamilyParametersCommand.AsPushButtonData("click_reorder_fam_params"
                    , PelteDex.Properties.Resources.SyviBex_x16
                    , PelteDex.Properties.Resources.SyviBex_x32
                    , PelteDex.Properties.Resources.SyviBex_Tooltip);

                var pushBtnDataReloadAxisFamilyLibrary = UpdateFamilyCommand.AsPushButtonData("click_reload_axisfamily"
                    , PelteDex.Properties.Resources.SyviBex_x16
                    , PelteDex.Properties.Resources.SyviBex_x32
                    , PelteDex.Properties.Resources.SyviBex_Tooltip);

                // A second three-button stack, placed to the right of the first.
                FamilyGroup.AddStackedItems(pushBtnDataAddTypeFamParameter
                    , pushBtnDataReorderFamPara
                    , pushBtnDataReloadAxisFamilyLibrary);



                // Added alone with AddItem, so it shows full size; it gets the 32-pixel image for
                // both sizes and a null tooltip.
                var pushBtnDataAddTypeFamParametersParametersFamily = FamilyManagerCommand.AsPushButtonData("click_add_type_fam_parameters_fam"
                    , PelteDex.Properties.Resources.SyviBex_x32
                    , PelteDex.Properties.Resources.SyviBex_x32
                    , null);

                FamilyGroup.AddItem(pushBtnDataAddTypeFamParametersParametersFamily);

            }
            catch (Exception ex)
            {
                // Only the message is written, so items added before the failure stay on the
                // ribbon.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
