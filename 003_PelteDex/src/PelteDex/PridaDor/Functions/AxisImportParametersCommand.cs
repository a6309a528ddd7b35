/*
 * Revit external command that reads camera parameters from Site Designer JSON and writes them into
 * chosen Axis cameras. The user picks cameras in the shared export/import dialog, and
 * JaldeRo.FromJson loads the data. UpdateModel then applies it inside one transaction and returns
 * how many cameras it updated, and that count is logged and shown. A cancelled dialog, null data
 * or data without cameras ends the command with no change; exceptions are only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using RevitToolkit.External.UI;
using ElementId = Autodesk.Revit.DB.ElementId;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantAssignment
// ReSharper disable FunctionRecursiveOnAllPaths

// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisImportParametersCommand : ExternalCommand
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

            Logger.Info("Import JaldeRo from Site Designer");
            Telemetry.Show2("Import JaldeRo from Site Designer",  MethodBase.GetCurrentMethod()?.DeclaringType?.FullName +"."+ MethodBase.GetCurrentMethod()?.Name, null, null);

            try
            {
                selCams = HelperFunctions.GetSelectedAxisCamerasNoPick(_doc);

                var allCams = HelperFunctions.GetAllAxisCameras(_doc);
                var form = new XtraFormAxisExportImportParameters(allCams, selCams);
                form.IconOptions.Image = Properties.Resources.Export_Parameters_32x32;
                form.Text = "Import Parameters from Site Designer";
                if (form.ShowDialog() != DialogResult.OK) return;
                selCams = form.SelectedCameras();

                // Import Parameters
                var cameraParameters = JaldeRo.FromJson(Logger);
                // The null check comes first so that cameras.Count is never read on a null result.
                if ((cameraParameters == null) || (cameraParameters.cameras.Count == 0))
                {
                    return;
                }
                
                var UpdateCount = 0;
                // Unlike export, an empty camera choice is not rejected here; UpdateModel gets
                // whatever list the dialog returned.
                if (selCams != null)
                {
                    using var transaction = new Transaction(document);
                    transaction.SetName("Update from Site Designer");
                    transaction.Start();
                    // UpdateCount starts at 0 and is passed in, and the value UpdateModel returns
                    // replaces it.
                    UpdateCount = cameraParameters.UpdateModel(selCams, Logger, UpdateCount);
                    transaction.Commit();
                    Logger.Info($"Updated {UpdateCount} cameras");
                    // The message is shown after Commit, so the updates are already in the model
                    // when the count appears.
                    XtraMessageBox.Show($"Updated {UpdateCount} Axis Parameters from Site Designer", "Course");
                }
            }
            catch (Exception e)
            {
                // An exception inside the transaction block leaves it uncommitted, and disposing
                // it rolls back any partial updates.
                Logger.Error(e.Message ?? string.Empty);
                return;
            }

            Logger.Info("End");
        }

    }
}
