/*
 * Runs as a Revit command that picks target cameras in a dialog and applies values read by
 * JaldeRo.FromJson to them. It passes all cameras and the current selection, read without
 * prompting, to the dialog, and the dialog's final choice becomes the target list. A null or
 * camera-less JaldeRo ends the command as Cancelled. Otherwise UpdateModel writes to the chosen
 * cameras inside one transaction, and the count it returns is shown to the user.
 */
using PelteDex.PridaDor;
using PelteDex.BelvoNiaActions.Functions;
using AxisRevitLibrary.HelperClasses;
using DevExpress.XtraEditors;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Properties;

namespace PelteDex.PridaDor.Functions


{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisImportParametersCommand : IExternalCommand
    {
        public UIDocument _doc = null;
        public AxisImportParametersCommand() { }
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            Document _model = commandData.Application.ActiveUIDocument.Document;
            View? _view = _model.ActiveView;
            List<Element> selectedAxisCameras = new List<Element>();

            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Import Parameters");
            Logger.SendTelemetry("Import Parameters", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);
            try
            {
                // The current selection is read without a pick prompt and only seeds the dialog.
                selectedAxisCameras = _doc.GetSelectedAxisCamerasNoPick();
                var allAxisCameras = _doc.GetAllAxisCameras();
                XtraFormAxisExportImportParameters form = new XtraFormAxisExportImportParameters(allAxisCameras, selectedAxisCameras);
                form.IconOptions.Image = Resources.Export_Parameters_32x32;
                form.Text = "Import JaldeRo from File";
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return Result.Cancelled;
                }
                // Unlike export, an empty choice is not rejected here; it reaches UpdateModel, and
                // the count shown depends on what UpdateModel does with no cameras.
                selectedAxisCameras = form.SelectedCameras();

                // The dialog runs before any data is read, so cancelling the dialog never touches
                // a file.
                JaldeRo? parameters = JaldeRo.FromJson(logger);
                if (parameters == null || parameters.cameras.Count == 0)
                    return Result.Cancelled;
                int count = 0;
                // A null camera list skips the transaction and the message, yet the command still
                // returns Succeeded.
                if (selectedAxisCameras != null)
                {
                    // Every change made by UpdateModel sits in one transaction, so the whole
                    // import is a single undo step.
                    using (Transaction trans = new Transaction(_model))
                    {
                        trans.SetName("Import from Json File");
                        trans.Start();
                        // count starts at 0 and is passed in and returned, so the shown total is
                        // whatever UpdateModel adds to that seed.
                        count = parameters.UpdateModel(selectedAxisCameras, logger, count);
                        trans.Commit();
                    }
                    logger.Info($"Imported {count} parameters from ");
                    XtraMessageBox.Show($"{count} parameters imported.", "Import Parameters");
                }
            }
            catch (Exception ex) { logger.Error(ex.Message ?? string.Empty); return Result.Failed; }
            logger.Info("Done");
            return Result.Succeeded;
        }
    }
}
