/*
 * Builds one Revit ribbon panel of family and parameter tools on the given tab. It adds two
 * columns of three stacked buttons and then one full-size button, each bound to a command class
 * through the generic AECCommand helper. An exception at any step is caught, so the panel may be
 * left partly built without stopping the caller.
 */
using Autodesk.Revit.UI;
using Properties = PelteDex.Properties;
using PelteDex.CalviRix.Class;
using CalviRix.Class.Commands;
using System;
using System.Reflection;

namespace ALVOTIX.SyviBex.Ribbon.Panels
{
    public class InternalFunctionsPanel
    {
        public static void CreatePanel(UIControlledApplication application, string tabName, string panelName ,string _PathRibbon)
        {

            try
            {
                string _AssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                // The tab named by tabName must already exist for Revit to add a panel to it; if
                // it does not, the call throws and the catch below handles it.
                RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName, panelName);

                /*Associar parametros */
                PushButtonData associateButtonData = AECCommand<AssociateFamilyParameterCommand>.AsPushButtonData("Associar parâmetros", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
                PushButtonData upgradeFamily = AECCommand<UpgradeFamilyCommand>.AsPushButtonData("Atualizar Família de versão", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
                PushButtonData updateParameter = AECCommand<UpdateParameterCommand>.AsPushButtonData("Actualizar parâmetros", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);

                // Three items passed together are stacked vertically in one column, and stacked
                // buttons show their small 16-pixel image.
                ribbonPanel.AddStackedItems(associateButtonData, upgradeFamily, updateParameter);

                PushButtonData addParameter = AECCommand<AddParameterCommandNew>.AsPushButtonData("Adicionar parâmetros", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
                PushButtonData orderParameters = AECCommand<ReorderFamilyParametersCommand>.AsPushButtonData("Ordenar parâmetros", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);
                PushButtonData updateFamily = AECCommand<UpdateFamilyCommand>.AsPushButtonData("Atualizar parâmetros em projeto", Properties.Resources.SyviBex_x16, Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_Tooltip);

                ribbonPanel.AddStackedItems(addParameter, orderParameters, updateFamily);

                // The 32-pixel image is given for both sizes and no tooltip is set, since this
                // button is added alone and shows at full size.
                PushButtonData familyManager = AECCommand<FamilyManagerCommand>.AsPushButtonData("Gestor de Famílias", Properties.Resources.SyviBex_x32, Properties.Resources.SyviBex_x32, null);

                ribbonPanel.AddItem(familyManager);
            }
            catch (Exception e)
            {
                // Only the message is kept; the stack trace and exception type are dropped.
                Console.WriteLine(e.Message);
            }
        }
    }
}
