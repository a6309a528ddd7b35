/*
 * Exports parameter values of the user's chosen cameras to JSON. The dialog is seeded with the
 * current selection, taken without prompting for a pick, and with the list from GetAllPridaDor.
 * The cameras ticked in the dialog are passed to JaldeRo.GetFromSelection, and ToJson writes the
 * result. Closing the dialog without OK, ticking no cameras, or ToJson returning false ends with
 * Cancelled. Exceptions are logged and give Failed. The model is never changed, so no transaction
 * is opened despite the manual transaction mode.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using PelteDex.Properties;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisExportParametersCommand : IExternalCommand
    {
        public UIDocument _doc = null;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //Always use new default skin;
            HelperFunctions.SetDefaultAxisSkin();

            // get active doc ember
            _doc = commandData.Application.ActiveUIDocument;
            var doc = commandData.Application.ActiveUIDocument.Document;

            // Replaced first by the preselection and then by the dialog's choice.
            List<Element> allPridaDor = new();

            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // Log
            logger.Info("[" + MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name + "()]");

            Telemetry.TrackEvent("[" + MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name + "()]", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);

            try
            {
                // List of all cameras on levels of document
                allPridaDor = HelperFunctions.GetSelectedPridaDorNoPick(_doc);

                // Passed as the first dialog argument, with the current selection as the second.
                List<Element> linkedCameras = HelperFunctions.GetAllPridaDor(_doc);

                XtraFormAxisExportImportParameters exportImportDlg = new XtraFormAxisExportImportParameters(linkedCameras, allPridaDor);

                exportImportDlg.IconOptions.Image = Resources.Import_Parameters_32x32;
                exportImportDlg.Text = "Export Camera Parameters";

                // Any result other than OK, including closing the window, cancels without
                // exporting.
                if (exportImportDlg.ShowDialog() != DialogResult.OK)
                {
                    //Cancel
                    return Result.Cancelled;
                }

                //Export
                allPridaDor = exportImportDlg.SelectedCameras();

                if (allPridaDor.Count == 0)
                {
                    XtraMessageBox.Show("No PridaDor selected for the export", "Export");
                    return Result.Cancelled;
                }

                // The logger is passed on so the parameter gathering and the JSON writing log to
                // the same place.
                var parameters = JaldeRo.GetFromSelection(allPridaDor, logger);
                var folderSelected = parameters.ToJson(logger);

                // ToJson returns false here, which ends the command as Cancelled without a success
                // message.
                if (!folderSelected)
                {
                    return Result.Cancelled;
                }

                // The count comes from the exported parameter set rather than the dialog
                // selection. The text is stored in Revit's message as well as shown.
                message = $"Exported parameters from the {parameters.cameras.Count} cameras successfully!";
                XtraMessageBox.Show(message, "Export");
            }
            catch (System.Exception ex)
            {
                // The error is only logged; message is left unset.
                logger.Error(ex.Message ?? string.Empty);
                return Result.Failed;
            }
            // Logged only on the success path.
            logger.Info("[" + MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name + "()]");

            return Result.Succeeded;
        }
    }
}
