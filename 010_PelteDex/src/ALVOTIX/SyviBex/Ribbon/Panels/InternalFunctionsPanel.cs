/*
 * Builds a Revit ribbon panel of family and parameter tools. It creates the panel on the given
 * tab, adds two vertical stacks of three push buttons each, then adds one separate button. Each
 * button's data comes from a command type through AECCommand<T>.AsPushButtonData. Any exception is
 * caught and only its message is written to the console, so a failure leaves the panel partly
 * built and never reaches the caller.
 */
using PelteDex.CalviRix.Class;
using CalviRix.Class.Commands;
using System;
using System.Reflection;
using Autodesk.Revit.UI;
using PelteDex.Properties;

namespace ALVOTIX.SyviBex.Ribbon.Panels
{
    public class InternalFunctionsPanel
    {
        public static void CreatePanel(UIControlledApplication application, String tabName, String panelName, String _PathRibbon)
        {
            try
            {
                String ns = Assembly.GetExecutingAssembly().GetName().Name;
                // Revit throws here if the tab does not exist or already holds a panel with this
                // name; the catch below absorbs that.
                RibbonPanel panel = application.CreateRibbonPanel(tabName, panelName);
                PushButtonData pushButtonDataTablaDePlanificacionPrincipal = AECCommand<AssociateFamilyParameterCommand>.AsPushButtonData("ParameterFamilyAssociation", Resources.SyviBex_x16, Resources.SyviBex_x32, Resources.SyviBex_Tooltip);
                PushButtonData push_upgradeFamilyVersion = AECCommand<UpgradeFamilyCommand>.AsPushButtonData("ActualizarVersionFamilia", Resources.SyviBex_x16, Resources.SyviBex_x32, Resources.SyviBex_Tooltip);
                PushButtonData push_UpdateParameter = AECCommand<UpdateParameterCommand>.AsPushButtonData("Actualizar Parámetros", Resources.SyviBex_x16, Resources.SyviBex_x32, Resources.SyviBex_Tooltip);
                // AddStackedItems puts these three buttons in one column.
                panel.AddStackedItems(pushButtonDataTablaDePlanificacionPrincipal, push_upgradeFamilyVersion, push_UpdateParameter);

                PushButtonData push_AddParameter = AECCommand<AddParameterCommandNew>.AsPushButtonData("Add FamilyPar", Resources.SyviBex_x16, Resources.SyviBex_x32, Resources.SyviBex_Tooltip);
                PushButtonData push_Reorder = AECCommand<ReorderFamilyParametersCommand>.AsPushButtonData("Reordenar Parámetros", Resources.SyviBex_x16, Resources.SyviBex_x32, Resources.SyviBex_Tooltip);
                PushButtonData push_UpdateFamily = AECCommand<UpdateFamilyCommand>.AsPushButtonData("Actualizar Familia", Resources.SyviBex_x16, Resources.SyviBex_x32, Resources.SyviBex_Tooltip);
                panel.AddStackedItems(push_AddParameter, push_Reorder, push_UpdateFamily);


                // Both image slots get the 32-pixel resource, and no tooltip is passed.
                PushButtonData btnFamilyManager = AECCommand<FamilyManagerCommand>.AsPushButtonData("Family Fuentes", Resources.SyviBex_x32, Resources.SyviBex_x32, null);
                panel.AddItem(btnFamilyManager);
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }
}
