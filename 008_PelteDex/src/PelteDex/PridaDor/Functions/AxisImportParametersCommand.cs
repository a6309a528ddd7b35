/*
 * Applies parameter values read from a JSON file to chosen Axis camera elements. Like the export
 * command, it preselects from the current Revit selection and lets the user confirm the cameras in
 * the same dialog, then loads a JaldeRo model with FromJson. The model writes into the chosen
 * cameras inside one named transaction, and the count it returns is logged and shown. A closed
 * dialog, or a null or camera-less model, returns Result.Cancelled before the document is changed;
 * exceptions return Result.Failed.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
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
    public class AxisImportParametersCommand : IExternalCommand
    {
        public UIDocument _doc;

        public Result Execute(
            ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;
            var uiDoc = commandData.Application.ActiveUIDocument;
            var doc = commandData.Application.ActiveUIDocument.Document;
            var view = uiDoc.Document.ActiveView;

            // GetSelectedAxisCameras -- If there is anything in the current selections, use those otherwise set to All
            var selectedAxisCameras = new List<Element>();
            var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType);

            logger.Info("Entering *** Import JaldeRo ***");
            TelemetryReporter.TrackEvent("Entering *** Import JaldeRo ***", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " : " + MethodBase.GetCurrentMethod()?.Name, null, null);

            try
            {
                selectedAxisCameras = HelperFunctions.GetSelectedAxisCamerasNoPick(_doc);

                var selectCamerasForm = new XtraFormAxisExportImportParameters(HelperFunctions.GetAllAxisCameras(_doc), selectedAxisCameras)
                {
                    IconOptions = { Image = Properties.Resources.Export_Parameters_32x32 },
                    Text = @"Select Axis Cameras to change"
                };
                if (selectCamerasForm.ShowDialog() != DialogResult.OK)
                    return Result.Cancelled;

                // Get (possibly new) selected cameras from dialog
                selectedAxisCameras = selectCamerasForm.SelectedCameras();

                // Read model from JSON file
                var model = JaldeRo.FromJson(logger);
                // Checked before any transaction starts, so a null model or one with zero cameras
                // never reaches UpdateModel.
                if (model == null || model.cameras.Count == 0) return Result.Cancelled;

                int count = 0;
                if (selectedAxisCameras != null)
                {
                    // All updates run in one transaction, so they form one undo step; if
                    // UpdateModel throws, the using declaration disposes the transaction
                    // uncommitted, Revit rolls it back, and the catch returns Result.Failed.
                    using var t = new Transaction(doc);
                    t.SetName("Import Camera Parameters");
                    t.Start();
                    // count starts at 0 and is passed in; the value UpdateModel returns is what
                    // gets reported, e.g. "Number of Changed Cameras is 4".
                    count = model.UpdateModel(selectedAxisCameras, logger, count);
                    t.Commit();
                    logger.Info($"Number of Changed Cameras is {count}");
                    XtraMessageBox.Show($"Number of Changed Cameras is {count}", @"Import Parameters Completed");
                }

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
