/*
 * Runs a Revit command that exports the camera devices listed in one chosen schedule to a Word
 * document. Execute changes the thread culture through ResetCulture. It then gathers the schedules
 * whose category, or whose contents, cover security devices or electrical equipment, and lets the
 * user pick one in ViewScheduleSelectForm. The schedule's element ids are turned into device
 * elements, and an extensible-storage schema is fetched or created inside a transaction.
 * WordDocumentHelper then builds and saves the document, asking for another name after each failed
 * save. The finally block puts the original cultures back however the command ends.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Forms;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Data;
using PelteDex.Logging;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using log4net;
using Newtonsoft.Json;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Document = Autodesk.Revit.DB.Document;
using Element = Autodesk.Revit.DB.Element;
using View = Autodesk.Revit.DB.View;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCameraInstallationReportCommand : ExternalCommand
    {
        /// <summary>
        /// Set from the active UI document at the start of Execute and used by the rest of that
        /// method; it stays null until Execute reaches that point.
        /// </summary>
        public UIDocument _doc = null;
        public override void Execute()
        {
            // Both cultures are captured before anything can change them, so the finally block can
            // restore them after an early return or an exception too.
            CultureInfo originalCulture = CultureInfo.CurrentCulture;
            CultureInfo originalUICulture = CultureInfo.CurrentUICulture;

            try
            {
                // When the design-standard check returns false the command stops before the
                // culture is touched, and the finally block only reassigns the unchanged values.
                if (!RenraBex.Functions.DesignStandardHelper.CheckAndPromptForMixedDesignStandards(ExternalCommandData, "RevitToolkit.External: JaldeRo", true)) return;

                ResetCulture();

                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Info("AxisCameraReport");
                Telemetry.TrackEvent("AxisCameraReport", $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}", null, null);

                HelperFunctions.SetDefaultAxisSkin(false, null);

                _doc = ExternalCommandData.Application.ActiveUIDocument;

                //==============
                //GET THIS SCHEDULE

                BindingList<ViewSchedule> viewScheduleList = new BindingList<ViewSchedule>();

                //Filter Out the Relevant Schedules
                FilteredElementCollector schedules = new FilteredElementCollector(_doc.Document);
                // A single-category schedule is kept when its category is security devices or
                // electrical equipment. A multi-category schedule has an invalid CategoryId and is
                // kept only if CheckViewSchedule finds at least one element of either category in
                // it.
                foreach (var vs in schedules.OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>().ToList())
                {
                    if (vs.Definition.CategoryId != ElementId.InvalidElementId)
                    {
                        BuiltInCategory bic = (BuiltInCategory)vs.Definition.CategoryId.GetValue();
                        if (bic == BuiltInCategory.OST_SecurityDevices)
                            viewScheduleList.Add(vs);
                        if (bic == BuiltInCategory.OST_ElectricalEquipment)
                            viewScheduleList.Add(vs);
                    }
                    else
                    {
                        if (CheckViewSchedule(vs, new List<BuiltInCategory>() { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment }))
                            viewScheduleList.Add(vs);
                    }
                }

                if (viewScheduleList.Count == 0)
                {
                    XtraMessageBox.Show("No view schedules for Cameras in this file! You must isolate those in Camera view schedules in your Revit model.", "No Cameras!");
                    return;
                }

                ViewScheduleSelectForm vssform = new(viewScheduleList);


                DialogResult drForm = vssform.ShowDialog();
                if (drForm == DialogResult.Cancel)
                    return;

                // Stays null when the form returns something that is not a ViewSchedule; a null
                // EditValue ends the command without any message.
                ViewSchedule selectedViewSchedule = null;
                if (vssform.SelectedViewSchedule.EditValue == null)
                    return;
                if (vssform.SelectedViewSchedule.EditValue is ViewSchedule)
                    selectedViewSchedule = vssform.SelectedViewSchedule.EditValue as ViewSchedule;


                // scheditemCount is the number of element ids in the schedule and matchingcameras
                // the number of devices the helper resolved from them; both are passed on to
                // SaveDocument.
                var schedItemIdList = selectedViewSchedule.GetElementIdsInSchedule().ToList();
                int scheditemCount = schedItemIdList.Count;
                List<Element> pridaDor = new List<Element>();
                pridaDor = HelperFunctions.GetSelectedPridaDor(_doc, schedItemIdList, Constants.DEVICESELECTEDBY.VIEWSCHEDULE);
                int matchingcameras = pridaDor.Count;

                string extension = Path.GetExtension(_doc.Document.PathName);
                // The suggested name is the document name, an underscore and the schedule name
                // with invalid characters replaced, with the extension then swapped to .docx. For
                // example, Plant.rvt with schedule Cams/L1 gives Plant_Cams_L1.docx.
                string documentNameWithSuffix = $"{Path.GetFileNameWithoutExtension(_doc.Document.PathName)}_{ReplaceInvalidChars(selectedViewSchedule.Name)}{extension}";
                string docfilepath = Path.ChangeExtension(documentNameWithSuffix, ".docx");
                docfilepath = ReplaceInvalidChars(docfilepath);

                Document doc = ExternalCommandData.Application.ActiveUIDocument.Document;
                Locker locker = new Locker();
                View activeView = doc.ActiveView;
                Level activeLevel = doc.ActiveView.GenLevel;
                List<View3D> floorPlans = new List<View3D>();
                //==============

                if (pridaDor.Count == 0)
                {
                    // When no device matches the schedule's element ids, the helper's other
                    // overload is called with the same selection mode instead.
                    pridaDor = HelperFunctions.GetSelectedPridaDor(_doc, Constants.DEVICESELECTEDBY.VIEWSCHEDULE);

                }

                if (pridaDor != null)
                {

                    //------------------
                    // Create word doc

                    Schema schema;
                    // The schema lookup or creation runs in its own committed transaction; the
                    // command ends silently when no schema comes back.
                    using (Transaction trans = new Transaction(doc))
                    {
                        trans.SetName("RevitToolkit.External: JaldeRo");
                        trans.Start();
                        Guid schemaGuuid = new Guid(Constants.GUID.AXIS_CAMERA_REPORT_GUID);
                        schema = HelperFunctions.GetOrCreateSchema(schemaGuuid, doc);
                        trans.Commit();
                    }
                    if (schema == null)
                        return;


                    SaveFileDialog saveFileDialog = new SaveFileDialog()
                    {
                        Filter = "Word 2007 Document|*.docx|Word Document|*.doc",
                        Title = "Save as a word document",
                        FileName = docfilepath
                    };
                    DialogResult result = saveFileDialog.ShowDialog();

                    if (result == DialogResult.OK) // Test result.
                    {
                        docfilepath = saveFileDialog.FileName;
                    }
                    else
                    {
                        return;
                    }

                    // The helper receives the form's ImageToggleSwitch state, the chosen path, the
                    // schema and the device list; its ExportCancelled flag is checked before any
                    // save is tried.
                    WordDocumentHelper wdh = new WordDocumentHelper(vssform.ImageToggleSwitch.IsOn, ExternalCommandData.Application.ActiveUIDocument, docfilepath, schema, pridaDor);

                    if (wdh.ExportCancelled)
                    {
                        XtraMessageBox.Show("Export was cancelled!", "Export Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    bool success = false;
                    string savefilepath = docfilepath;
                    // Each failed SaveDocument opens another save dialog preset to the last path
                    // tried. The loop ends on the first successful save, or with a warning when
                    // that dialog is cancelled.
                    while (!success)
                    {
                        success = wdh.SaveDocument(savefilepath, scheditemCount, matchingcameras);
                        if (!success)
                        {
                            SaveFileDialog retryFileDialog = new SaveFileDialog()
                            {
                                Filter = "Word 2007 Document|*.docx|Word Document|*.doc",
                                Title = "Save the word document under another name",
                                FileName = savefilepath
                            };
                            result = retryFileDialog.ShowDialog();

                            if (result == DialogResult.OK) // Test result.
                            {
                                savefilepath = retryFileDialog.FileName;
                            }
                            else
                            {
                                XtraMessageBox.Show("The document was not saved!", "Document Not Saved", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        }
                    }
                    //------------------
                }

            }
            catch (Exception ex)
            {
                // Any exception from the dialogs, the transaction or the export helper is reported
                // by its message alone in a Revit task dialog.
                TaskDialog.Show("Exception", ex.Message);
            }
            finally
            {
                CultureInfo.CurrentCulture = originalCulture;
                CultureInfo.CurrentUICulture = originalUICulture;
            }
        }
        /// <summary>
        /// Under de-DE the thread cultures become en-US. Under it-IT and pl-PL they are set to new
        /// instances of the same culture, and any other culture is left as it is. The change lasts
        /// only until the finally block in Execute restores the saved cultures.
        /// </summary>
        private void ResetCulture()
        {
            switch (CultureInfo.CurrentCulture.Name)
            {
                case "de-DE":
                    CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
                case "it-IT":
                    CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
                    CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("it-IT");
                    break;
                case "pl-PL":
                    CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("pl-PL");
                    CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("pl-PL");
                    break;
            }
        }
        /// <summary>
        /// Returns true when at least one element in the schedule belongs to any category in
        /// bclist; an empty schedule, or one without those categories, yields false.
        /// </summary>
        private bool CheckViewSchedule(ViewSchedule vs, List<BuiltInCategory> bclist)
        {
            //Filter Out by Categories
            int schedCount = vs.GetElementIdsInSchedule(bclist).Count();
            if (schedCount > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Splits at every character Path.GetInvalidFileNameChars reports and joins the pieces with
        /// underscores, so each such character becomes one underscore: A:B?C gives A_B_C and
        /// A&lt;&gt;B gives A__B. Path separators are replaced as well, so the input must be a bare
        /// name.
        /// </summary>
        public string ReplaceInvalidChars(string filename)
        {
            return string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
        }
    }
}
