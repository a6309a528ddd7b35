/*
 * Revit command that asks the user to confirm, then clears the active document's Site Designer
 * data through SiteDesignerStore.CleanSDData. It logs and tracks the call and applies the default
 * skin before showing the prompt. If cleanup fails, it shows an error box, logs the exception and
 * stops; otherwise it sets a completion message.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using log4net;
using RevitToolkit.External;
using System.Windows.Forms;
using Axis3dCameraCore;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using System.Reflection;

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so any model
    /// change must start its own.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class AllaZaClearDataCommand : RevitToolkit.External.ExternalCommand
    {
        /// <summary>
        /// Reassigned from the active UI document on each run before it is passed to the cleanup.
        /// </summary>
        public UIDocument _doc = null;
        public override void Execute()
        {
            var uiApp = ExternalCommandData;
            var log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("AllaZa.Navigate");
            
            //send DataUtilization Information
            LogHelper.MrTracking("AllaZa.Navigate", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);

            HelperFunctions.SetDefaultAxisSkin(false, null);
            _doc = uiApp.Application.ActiveUIDocument;

            // Only Yes continues, through the empty branch; any other answer returns before any
            // data is touched.
            if (DevExpress.XtraEditors.XtraMessageBox.Show("Você tem certeza que deseja limpar todos os dados do Site Designer? Caso tenha salvado seus cenários, após este processo não será possível finalizar a câmera e importar os cenários!",
                   "Atenção!", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {

            }
            else
            {
                return;
            }

            try
            {
                SiteDesignerStore.CleanSDData(_doc);
            }
            catch (Exception ex)
            {
                // The dialog shows only this generic text, while the exception details go to the
                // log.
                ErrorMessage = "An error has occurred!";
                DevExpress.XtraEditors.XtraMessageBox.Show("Ooops! An error has occurred in " + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + ". This may prevent this function from working properly. Please, report the situation, print the screen on this message and send it to AXIS Team.\n\nThe error is:\n" + ErrorMessage, "Operation failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Error(ErrorMessage, ex);
                return;
            }

            // Reached only when the cleanup did not throw.
            ErrorMessage = "Operation Concluded!";

            
        }

    }

}
