/*
 * Revit external command that writes an AXIS camera installation report to a Word file. It
 * collects the project's schedules that cover security devices or electrical equipment and lets
 * the user pick one in ViewScheduleSelectForm. The cameras among that schedule's elements come
 * from HelperFunctions. A fixed-GUID schema is fetched inside a Revit transaction, and
 * WordDocumentHelper saves the .docx. The transaction is never committed, so the model itself is
 * left unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelteDex.PridaDor.Forms;
using PelteDex.RenraBex;
using DevExpress.XtraEditors;
using log4net;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Form = System.Windows.Forms.Form;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Automatic)]
    public class AxisCameraInstallationReportCommand : IExternalCommand
    {        
        /// <summary>
        /// Active UI document, assigned at the start of Execute and used for the element queries
        /// and the file name.
        /// </summary>
        public UIDocument _doc = null;

        public AxisCameraInstallationReportCommand()
        {
        }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                // Logs and tracks the invocation before any work, so it is recorded even if the
                // command later fails or is cancelled.
                ILog loggerAx = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                string executingText = "Executing the " + GetType().FullName + "." + MethodBase.GetCurrentMethod()?.Name;
                loggerAx.Info(executingText);
                string methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name;
                TelemetryHelper.TrackEvent(executingText, methodName, null, null);
                string filePath = string.Empty;

                // The skin is applied before any DevExpress message box or form below is shown.
                HelperFunctions.SetDefaultAxisSkin();
                _doc = commandData.Application.ActiveUIDocument;
                BindingList<ViewSchedule> viewSchedules = new BindingList<ViewSchedule>();

                FilteredElementCollector collector = new FilteredElementCollector(_doc.Document);
                // Every schedule in the document is gathered here, then narrowed down to the ones
                // that can list cameras.
                IList<ViewSchedule> viewSchedulesCol = collector.OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>().ToList();
                foreach (ViewSchedule schedule in viewSchedulesCol)
                {
                    // Schedules with a category are matched by category id; multi-category
                    // schedules have none, so their contents are checked for security devices or
                    // electrical equipment instead.
                    if (schedule.Definition.CategoryId != ElementId.InvalidElementId)
                    {
                        BuiltInCategory builtInCategory = (BuiltInCategory)schedule.Definition.CategoryId.IntegerValue;

                        // A schedule has only one category, so at most one of these two checks
                        // adds it and no schedule is added twice.
                        if (builtInCategory == BuiltInCategory.OST_SecurityDevices)
                        {
                            viewSchedules.Add(schedule);
                        }
                        if (builtInCategory == BuiltInCategory.OST_ElectricalEquipment)
                        {
                            viewSchedules.Add(schedule);
                        }
                    }
                    else
                    {
                        // Multi-category schedules are kept only if at least one scheduled element
                        // belongs to either category.
                        var hasCameras = CheckViewSchedule(schedule, new List<BuiltInCategory>()
                        {
                            BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment
                        });

                        if (hasCameras)
                        {
                            viewSchedules.Add(schedule);
                        }
                    }
                }
                
                // Cancelling or finding nothing ends the command with Succeeded rather than
                // Failed, so Revit shows no error.
                if (viewSchedules.Count == 0)
                {
                    XtraMessageBox.Show("This project has no schedules.", "Schedules not found");
                    return Result.Succeeded;
                }
                
                ViewScheduleSelectForm viewScheduleForm = new ViewScheduleSelectForm(viewSchedules);
                DialogResult result = viewScheduleForm.ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    return Result.Succeeded;
                }
                
                if (viewScheduleForm.SelectedViewSchedule.EditValue == null)
                {
                    return Result.Succeeded;
                }
                
                ViewSchedule selectedViewSchedule = null;
                if (viewScheduleForm.SelectedViewSchedule.EditValue is ViewSchedule)
                {
                    selectedViewSchedule = viewScheduleForm.SelectedViewSchedule.EditValue as ViewSchedule;
                }
                
                // This count includes every element in the schedule, not only cameras; the report
                // receives it next to the camera count.
                List<ElementId> scheduleElementIdList = selectedViewSchedule.GetElementIdsInSchedule().ToList();
                int scheduledCameraCount = scheduleElementIdList.Count;
                
                List<Element> axisCameras = new List<Element>();
                axisCameras = HelperFunctions.GetSelectedAxisCameras(_doc, scheduleElementIdList, "schedule");

                // Captured before the fallback lookup below, so the report's linked count reflects
                // only the schedule's own elements.
                int linkedCameraCount = axisCameras.Count;
                string extension = Path.GetExtension(_doc.Document.PathName);
                // The project extension is appended before ChangeExtension so that a dot inside
                // the schedule name is not taken as the extension. Example: "Site.rvt" and
                // schedule "Cams.v2" give "Site - Cams.v2.rvt", then "Site - Cams.v2.docx".
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(_doc.Document.PathName) + " - " + ReplaceInvalidChars(selectedViewSchedule.Name) + extension;
                string defaultFileName = Path.ChangeExtension(fileNameWithoutExtension, ".docx");
                defaultFileName = ReplaceInvalidChars(defaultFileName);

                Document doc = commandData.Application.ActiveUIDocument.Document;
                Locker protectModelFlag = new Locker();
                Autodesk.Revit.DB.View activeView = doc.ActiveView;
                Level activeLevel = doc.ActiveView.GenLevel;
                // When no cameras are found among the schedule's elements, the overload without an
                // id list is used to collect cameras instead.
                if (axisCameras.Count == 0)
                {
                    axisCameras = HelperFunctions.GetSelectedAxisCameras(_doc, "schedule");
                }

                if (axisCameras != null)
                {
                    // The schema lookup runs inside this transaction. No path commits it: each
                    // exit either rolls it back explicitly or leaves it to be rolled back when it
                    // is disposed.
                    using (Transaction transaction = new Transaction(doc))
                    {
                        transaction.SetName("Saving Word Document");
                        transaction.Start();
                        // A fixed GUID, so repeated runs look up the same schema.
                        Guid schemaGuid = new Guid("cd15ed8c-7a50-475c-b7e7-f56cb525e97b");
                        Schema schema = HelperFunctions.GetOrCreateSchema(schemaGuid, doc);

                        if (schema == null)
                        {
                            return Result.Succeeded;
                        }


                        SaveFileDialog saveFileDialog = new SaveFileDialog()
                        {
                            Filter = "Microsoft Word Document | *.docx", Title = "Word Document File Path",
                            FileName = defaultFileName
                        };

                        // Declining the save dialog rolls back before returning, so nothing
                        // fetched or created above persists.
                        DialogResult dialogResult = saveFileDialog.ShowDialog();
                        if (dialogResult == DialogResult.OK)
                        {
                            filePath = saveFileDialog.FileName;
                        }
                        else
                        {
                            transaction.RollBack();
                            return Result.Succeeded;
                        }

                        WordDocumentHelper wordDocumentHelper = new WordDocumentHelper(filePath, schema, axisCameras);

                        // The helper's constructor can set ExportCancelled; when it does, nothing
                        // is written.
                        if (wordDocumentHelper.ExportCancelled)
                        {
                            XtraMessageBox.Show("Export has been cancelled.", "Export cancelled.",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            transaction.RollBack();
                            return Result.Succeeded;
                        }
                        
                        wordDocumentHelper.SaveDocument(filePath, scheduledCameraCount, linkedCameraCount);
                        transaction.RollBack();
                    }
                }

                return Result.Succeeded;
            }
            catch (Exception e)
            {
                // Any exception from the steps above is shown to the user and reported to Revit as
                // Failed.
                TaskDialog.Show("AXIS Camera Installation Report Error", e.Message);
                return Result.Failed;
            }
        }

        private bool CheckViewSchedule(ViewSchedule viewSchedule, List<BuiltInCategory> categories)
        {
            // Counts only the scheduled elements whose category is in the given list.
            int x = viewSchedule.GetElementIdsInSchedule(categories).Count();
            bool flag = (x > 0 ? true : false);
            return flag;
        }

        public string ReplaceInvalidChars(string filename)
        {
            // Splits on every character not allowed in a file name and rejoins the pieces with " -
            // ". For example, "Level 1: Cams" becomes "Level 1 -  Cams". Adjacent invalid
            // characters leave an empty piece, so two separators appear.
            string replaceInvalidChars = string.Join(" - ", filename.Split(Path.GetInvalidFileNameChars()));
            return replaceInvalidChars;
        }
    }
}
