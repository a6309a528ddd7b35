/*
 * Exports parameters of chosen Axis camera elements to a JSON file as a Revit external command. It
 * seeds a DevExpress dialog with every Axis camera and the current preselection, takes the user's
 * final choice, builds a JaldeRo model from those elements and asks the model to write JSON.
 * Cancelling the dialog, an empty choice or a failed write each return Result.Cancelled, and any
 * exception returns Result.Failed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using PelteDex.Views;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using Simplifynet;
using System.Reflection;


namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisExportParametersCommand : IExternalCommand
    {
        /// <summary>
        /// Reassigned on every Execute to the active UI document; the helper calls below read from
        /// it.
        /// </summary>
        public UIDocument _doc;

        public Result Execute(
            ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            var doc = uiDoc.Document;

            var view = uiDoc.Document.ActiveView;

            //GetSelectedAxisCameras -- If there is anything in the current selections, use those otherwise set to All
            var selectedAxisCameras = new List<Element>();

            var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType);

            logger.Info("Entering *** Export JaldeRo ***");
            // The second argument joins the declaring type's full name and the method name, for
            // example "PelteDex.PridaDor.Functions.AxisExportParametersCommand : Execute".
            TelemetryReporter.TrackEvent("Entering *** Export JaldeRo ***", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " : " + MethodBase.GetCurrentMethod()?.Name, null, null);

            try
            {

                selectedAxisCameras = HelperFunctions.GetSelectedAxisCamerasNoPick(_doc);


                // The dialog receives both the full camera list and the preselection, so the user
                // can widen or narrow what was selected in Revit.
                var selectCamerasForm = new XtraFormAxisExportImportParameters(HelperFunctions.GetAllAxisCameras(_doc), selectedAxisCameras)
                {
                    IconOptions = { Image = Properties.Resources.Import_Parameters_32x32 },
                    Text = @"Select Axis Cameras to Export"
                };
               
                if (selectCamerasForm.ShowDialog() != DialogResult.OK)
                    return Result.Cancelled;

                // Get (possibly new) selected cameras from dialog
                selectedAxisCameras = selectCamerasForm.SelectedCameras();

                if (selectedAxisCameras.Count == 0)
                {
                    XtraMessageBox.Show(@"Cannot save parameter file.  Please load Axis Cameras.", @"Export Done");
                    return Result.Cancelled;
                }

                var ap = JaldeRo.GetFromSelection(selectedAxisCameras, logger);
                // ToJson reports success as a bool; false ends the command as cancelled without
                // showing the summary.
                if (!ap.ToJson(logger)) return Result.Cancelled;

                // message is filled on success as well, and the same text is shown to the user,
                // e.g. "Parameters exported for 3 cameras." when the model holds three cameras.
                message = $"Parameters exported for {ap.cameras.Count} cameras.";
                XtraMessageBox.Show(message, @"Export Done");


            }
            catch (System.Exception ex)
            {
                logger.Error(ex.Message ?? "");
                return Result.Failed;
            }

            logger.Info("Leaving *** Export JaldeRo ***");
            return Result.Succeeded;
        }
    }
}
