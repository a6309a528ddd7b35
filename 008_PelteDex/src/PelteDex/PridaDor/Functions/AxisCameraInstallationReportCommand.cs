/*
 * Builds a Word installation report for the cameras listed in one schedule the user picks. It
 * collects schedules of the security device or electrical equipment categories, plus schedules
 * without a single category that contain such elements. It shows them in a selection form, filters
 * the chosen schedule's element ids down to cameras and proposes a file name from the model and
 * schedule names. The export runs inside a Revit transaction that is rolled back on every path
 * that reaches it, so the Word file is the output. Any exception is shown in a task dialog and the
 * command returns Failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.RenraBex;
using DevExpress.XtraEditors;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for the command; Execute starts and
    /// ends its own Transaction around the schema lookup and export.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCameraInstallationReportCommand : IExternalCommand
    {
        /// <summary>
        /// Set to the active UI document at the start of each Execute and then used for element
        /// collection and camera lookup.
        /// </summary>
        public UIDocument _doc;

        public Result Execute(
            ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            try
            {
                HelperFunctions.SetDefaultAxisSkin(false);
                UIApplication application = commandData.Application;
                UIDocument uidoc = application.ActiveUIDocument;
                _doc = uidoc;
                BindingList<ViewSchedule> openViewSchedules = new BindingList<ViewSchedule>();
                var col = new FilteredElementCollector(_doc.Document);
                foreach (ViewSchedule viewSchedule in col.OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>().ToList())
                {
                    // A schedule with a real category is kept only if that category is security
                    // devices or electrical equipment. Exactly one Add runs for either match, and
                    // every other category falls through to continue.
                    if (viewSchedule.Definition.CategoryId != ElementId.InvalidElementId)
                    {
                        var categoryId = viewSchedule.Definition.CategoryId.IntegerValue;
                        if (categoryId == (int)BuiltInCategory.OST_SecurityDevices)
                        {
                            openViewSchedules.Add(viewSchedule);
                        }
                        if (categoryId != (int)BuiltInCategory.OST_ElectricalEquipment)
                        {
                            continue;
                        }
                        openViewSchedules.Add(viewSchedule);
                        continue;
                    }
                    // An invalid CategoryId marks a schedule without a single category, so it is
                    // kept only when it lists at least one element of the two categories.
                    if (HasScheduledElements(viewSchedule, [BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment]))
                    {
                        openViewSchedules.Add(viewSchedule);
                    }
                }
                // With no matching schedule the user is told and the command still reports
                // Succeeded.
                if (openViewSchedules.Count == 0)
                {
                    XtraMessageBox.Show(
                        "No available Axis Camera view schedules were found in this model.",
                        "No source");
                    return Result.Succeeded;
                }
                Forms.ViewScheduleSelectForm viewScheduleSelectForm = new Forms.ViewScheduleSelectForm(openViewSchedules);
                // Cancelling the dialog or confirming with nothing chosen ends the command quietly
                // with Succeeded.
                if (viewScheduleSelectForm.ShowDialog() == DialogResult.Cancel || viewScheduleSelectForm.SelectedViewSchedule.EditValue == null)
                {
                    return Result.Succeeded;
                }
                ViewSchedule selectedSchedule = null;
                // A selected value that is not a ViewSchedule leaves selectedSchedule null, and the
                // next line then throws into the outer catch, which shows the message.
                if (viewScheduleSelectForm.SelectedViewSchedule.EditValue is ViewSchedule)
                {
                    selectedSchedule = viewScheduleSelectForm.SelectedViewSchedule.EditValue as ViewSchedule;
                }
                List<ElementId> scheduledElementIds = selectedSchedule.GetElementIdsInSchedule().ToList();
                // Both counts are passed to SaveDocument. selectedElementCount is read before the
                // fallback below, so it stays 0 when the fallback supplies the cameras.
                var viewScheduleStartElementCount = scheduledElementIds.Count;
                List<Element> axisCameras = [];
                // Narrows the schedule's element ids to the camera elements among them.
                axisCameras = HelperFunctions.GetSelectedPridaDor(_doc, scheduledElementIds, "cameras");
                var selectedElementCount = axisCameras.Count;
                string ext = Path.GetExtension(_doc.Document.PathName);
                // For a model file Site.rvt and schedule Cam/List, the schedule name becomes
                // Cam_List, giving Site_Cam_List.rvt, and ChangeExtension turns this into
                // Site_Cam_List.docx. This is only the dialog's suggested file name.
                string path = Path.ChangeExtension(Path.GetFileNameWithoutExtension(_doc.Document.PathName) + "_" + ReplaceInvalidChars(selectedSchedule.Name) + ext, "docx");
                path = ReplaceInvalidChars(path);
                Document document = commandData.Application.ActiveUIDocument.Document;
                _ = new Locker();
                Autodesk.Revit.DB.View activeView = document.ActiveView;
                Level genLevel = document.ActiveView.GenLevel;
                // When the schedule held no cameras, the overload without ids is used instead.
                if (axisCameras.Count == 0)
                {
                    axisCameras = HelperFunctions.GetSelectedPridaDor(_doc, "cameras");
                }
                if (axisCameras != null)
                {
                    Transaction transaction = new Transaction(document);
                    try
                    {
                        transaction.SetName("Axis Camera Installation Report");
                        transaction.Start();

                        // The schema is looked up or created under a fixed GUID, different from
                        // the one the field-of-view report uses. A null result ends the command,
                        // and the finally below disposes the transaction.
                        Schema schema = HelperFunctions.GetOrCreateSchema(new System.Guid("6C778B29-5C00-4FF8-A33E-3A5EEBEC75ED"), document);
                        if (schema == null)
                        {
                            return Result.Succeeded;
                        }
                        SaveFileDialog saveFileDialog = new()
                        {
                            Filter = "Word Document(*.docx)|*.docx",
                            Title = "Save As Word Document",
                            FileName = path
                        };
                        // Cancelling the save dialog rolls the transaction back and returns
                        // Succeeded.
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            path = saveFileDialog.FileName;
                        }
                        else
                        {
                            transaction.RollBack();
                            return Result.Succeeded;
                        }
                        WordDocumentHelper wordDocumentHelper = new(path, schema, axisCameras);
                        // The helper reports ExportCancelled when it had no camera data to write.
                        // In that case only a message is shown and no file is saved.
                        if (wordDocumentHelper.ExportCancelled)
                        {
                            XtraMessageBox.Show("No camera data available for the selected rows. No report generated.", "Axis Camera Installation Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            transaction.RollBack();
                        }
                        else
                        {
                            wordDocumentHelper.SaveDocument(path, viewScheduleStartElementCount, selectedElementCount);
                            // Rolled back after a successful save as well, so whatever happened
                            // inside the transaction is discarded.
                            transaction.RollBack();
                        }
                    }
                    finally
                    {
                        transaction.Dispose();
                    }
                }
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including a null selectedSchedule, ends here
                // with its message and Result.Failed.
                TaskDialog.Show("Error", ex.Message);
                return Result.Failed;
            }
        }

        /// <summary>
        /// Returns true when the call yields at least one element id for the given categories.
        /// </summary>
        private bool HasScheduledElements(ViewSchedule viewSchedule, List<BuiltInCategory> builtInCategories)
        {
            if (viewSchedule.GetElementIdsInSchedule(builtInCategories).Count() <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits on every character the file system forbids in names and rejoins the pieces with
        /// underscores. For example, a:b?c becomes a_b_c, and two forbidden characters in a row
        /// give two underscores.
        /// </summary>
        public string ReplaceInvalidChars(string filename)
        {
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            
            return string.Join("_", filename.Split(invalidFileNameChars));
        }
    }
}
