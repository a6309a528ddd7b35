/*
 * Revit external command that exports parameters of chosen Axis cameras to JSON for Site Designer.
 * The current selection and all Axis cameras in the model go to
 * XtraFormAxisExportImportParameters, whose result is the user's final choice;
 * JaldeRo.GetFromSelection gathers their values and its ToJson writes them. A cancelled dialog, an
 * empty choice or a failed write ends the command early, and exceptions are only logged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.RenraBex.Functions;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using RevitToolkit.External.UI;
using Document = Autodesk.Revit.DB.Document;
using ElementId = Autodesk.Revit.DB.ElementId;
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantAssignment
// ReSharper disable FunctionRecursiveOnAllPaths

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisExportParametersCommand : ExternalCommand
    {
        public UIDocument _doc = null;

        public override void Execute()
        {
            var data = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin();
            _doc  = data.Application.ActiveUIDocument;
            var document = data.Application.ActiveUIDocument.Document;
            var activeView = document.ActiveView;
            var selCams = new List<Element>();
            var Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            Logger.Info("Export JaldeRo for Site Designer");
            Telemetry.Show2("Export JaldeRo for Site Designer", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName +"."+ MethodBase.GetCurrentMethod()?.Name, null, null);

            try
            {
                // The selected cameras only seed the dialog; they are replaced by the dialog's
                // result below.
                selCams = HelperFunctions.GetSelectedAxisCamerasNoPick(_doc);

                var allCams = HelperFunctions.GetAllAxisCameras(_doc);
                var form = new XtraFormAxisExportImportParameters(allCams, selCams);
                form.IconOptions.Image = Properties.Resources.Import_Parameters_32x32;
                form.Text = "Export Parameters for Site Designer";
                // Any result other than OK ends the command without exporting and without logging
                // End.
                if (form.ShowDialog() != DialogResult.OK) return;
                selCams = form.SelectedCameras();
                // An empty choice gets a warning and stops before any JaldeRo data is built.
                if (selCams.Count == 0)
                {
                    XtraMessageBox.Show("No Axis Cameras selected to export. Aborting...", "Warning!");
                    return;
                }

                var cameraParameters = JaldeRo.GetFromSelection(selCams, Logger);
                // A false result from ToJson ends the command without a message to the user.
                if (!cameraParameters.ToJson(Logger)) return;

                // The count in the message is read from the cameras collection that was written.
                ErrorMessage = $"Exported {cameraParameters.cameras.Count} cameras' Axis Parameters. Aborting...";
                XtraMessageBox.Show(ErrorMessage, "Warning!");
            }
            catch (Exception e)
            {
                // Only the message is logged; the user sees no dialog and End is not logged.
                Logger.Error(e.Message ?? string.Empty);
                return;
            }

            Logger.Info("End");
        }
    }
}
