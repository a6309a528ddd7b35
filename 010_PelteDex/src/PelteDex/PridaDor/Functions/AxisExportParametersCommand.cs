/*
 * Runs as a Revit command that lets the user pick cameras in a dialog and hands them to JaldeRo
 * for export. The camera list comes from GetAllAxisCameras, and the current selection is read
 * without prompting. Both are passed to XtraFormAxisExportImportParameters, and the dialog's final
 * choice replaces the selection. That choice feeds JaldeRo.GetFromSelection, and the result of
 * ToJson decides between Cancelled and a count message. AxisParameter is a plain holder for one
 * parameter's name and typed values.
 */
using PelteDex.PridaDor;
using PelteDex.BelvoNiaActions.Functions;
using AxisRevitLibrary.HelperClasses;
using DevExpress.XtraEditors;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Properties;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions
{
    // Exports selected jaldero to a file in the json format.
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisExportParametersCommand : IExternalCommand
    {
        /// <summary>
        /// Reassigned on every Execute call and used as the receiver for the camera lookup
        /// extension calls below.
        /// </summary>
        public UIDocument _doc = null;
        public AxisExportParametersCommand() { }
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            Document _model = commandData.Application.ActiveUIDocument.Document;
            View? _view = _model.ActiveView;
            List<Element> selectedAxisCameras = new List<Element>();

            // Telemetry gets the event name plus the full method path, here
            // "PelteDex.PridaDor.Functions.AxisExportParametersCommand.Execute".
            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Val Info");
            Logger.SendTelemetry("Val Info", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);
            try
            {
                // The current selection is read without starting a pick prompt, so an empty
                // selection still opens the dialog.
                selectedAxisCameras = _doc.GetSelectedAxisCamerasNoPick();
                var allAxisCameras = _doc.GetAllAxisCameras();
                XtraFormAxisExportImportParameters form = new XtraFormAxisExportImportParameters(allAxisCameras, selectedAxisCameras);
                form.IconOptions.Image = Resources.Import_Parameters_32x32;
                form.Text = "Export JaldeRo to File";
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return Result.Cancelled;
                }
                // The dialog's choice overrides the earlier selection; an empty choice stops the
                // command before JaldeRo is built.
                selectedAxisCameras = form.SelectedCameras();
                if (selectedAxisCameras.Count == 0)
                {
                    XtraMessageBox.Show("Must select Axis products to export", "Export Parameters");
                    return Result.Cancelled;
                }
                JaldeRo parameters = JaldeRo.GetFromSelection(selectedAxisCameras, logger);
                // A false result from ToJson is reported to Revit as Cancelled, not Failed, and no
                // count message is shown.
                if (!parameters.ToJson(logger))
                    return Result.Cancelled;
                message = $"Exported {parameters.cameras.Count} jaldero.";
                XtraMessageBox.Show(message, "Export Parameters");
            }
            catch (Exception ex) 
            { 
                // Only the exception text is logged; the command ends as Failed.
                logger.Error(ex.Message??string.Empty); 
                return Result.Failed; 
            }
            logger.Info("Done");
            return Result.Succeeded;
        }
    }

    public class AxisParameter
    {
        /// <summary>
        /// Holds a name and separate text, double, integer and element-id slots. The defaults are
        /// empty strings, 0.0, -1 and 0, so an unset integer reads -1, not 0.
        /// </summary>
        public string Name { get; set; } = string.Empty;
        public string SValue { get; set; } = string.Empty;
        public double DValue { get; set; } = 0.0;
        public int IValue { get; set; } = -1;
        public int EidValue { get; set; } = 0; // Element Id for element type references
    }
}
