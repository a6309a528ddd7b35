/*
 * Lets the user pick a schedule that lists security devices or electrical equipment, then exports
 * the elements it lists to a Word report at a path the user chooses. Execute first checks design
 * standards and may switch the thread culture to en-US. It then gathers the matching schedules,
 * shows a selection form and resolves the report elements from the chosen schedule. Before asking
 * for a save path it gets or creates an extensible storage schema inside a short transaction, then
 * builds the report and retries saving until it succeeds or the user cancels. Any exception is
 * shown in a TaskDialog, and the finally block always restores the starting cultures.
 */
using PelteDex.PridaDor.Forms;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCameraInstallationReportCommand : ExternalCommand
    {
        /// <summary>
        /// Public, and assigned only once Execute has passed the design-standard check.
        /// </summary>
        public UIDocument _doc = null;

        public override void Execute()
        {
            // Both cultures are captured before EarlyAccessProgramEnablement can change them, so
            // that the finally block can put them back.
            System.Globalization.CultureInfo startingCulture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo startingUICulture = System.Globalization.CultureInfo.CurrentUICulture;

            bool UnitsOK = true;
            try
            {

                // A false result ends the command, and the finally block still restores the
                // cultures.
                UnitsOK = DesignStandardHelper.CheckAndPromptForMixedDesignStandards(ExternalCommandData, "PridaDor", true);
                if (UnitsOK == false)
                {
                    return;
                }

                EarlyAccessProgramEnablement();
                ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                Log.Info("AxisCameraInstallationReportCommand start");

                {
                    // Produces the declaring type's full name plus the method name, joined by a
                    // dot, as the event source. Both dictionaries are sent as null.
                    string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                    IDictionary<string, string> Data1 = null;
                    IDictionary<string, double> Data2 = null;

                    LogHelper.TrackEvent("AxisCameraInstallationReportCommand start", className, Data1, Data2);
                }

                _doc = ExternalCommandData.Application.ActiveUIDocument;

                BindingList<ViewSchedule> allSchedules = new BindingList<ViewSchedule>();

                FilteredElementCollector schedules_collector = new FilteredElementCollector(_doc.Document);
                IList<ViewSchedule> schedules = schedules_collector.OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>().ToList();

                foreach (ViewSchedule schedule in schedules)
                {
                    // A schedule with a single category is kept only for security devices or
                    // electrical equipment. A multi-category schedule has an invalid category id,
                    // so it is kept only if it actually contains elements of those categories.
                    if (schedule.Definition.CategoryId != ElementId.InvalidElementId)
                    {
                        var bic = (BuiltInCategory)schedule.Definition.CategoryId.GetValue();
                        if (bic == BuiltInCategory.OST_SecurityDevices)
                        {
                            allSchedules.Add(schedule);
                        }
                        if (bic == BuiltInCategory.OST_ElectricalEquipment)
                        {
                            allSchedules.Add(schedule);
                        }
                    }
                    else
                    {
                        bool add = HasElementsOfClass(schedule, new List<BuiltInCategory>() { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment });
                        if (add == true)
                        {
                            allSchedules.Add(schedule);
                        }
                    }

                }

                // Sets the skin before any DevExpress form or message box below is shown.
                HelperFunctions.SetDefaultAxisSkin();

                if (allSchedules.Count == 0)
                {
                    XtraMessageBox.Show("There are no schedules available to use.", "PridaDor Report");
                    return;
                }

                ViewScheduleSelectForm selectForm = new ViewScheduleSelectForm(allSchedules);
                DialogResult dlgResult = selectForm.ShowDialog();

                if (dlgResult == DialogResult.Cancel)
                    return;

                // An empty selection ends the command without a message, just as Cancel does.
                if (selectForm.SelectedViewSchedule.EditValue == null)
                    return;

                ViewSchedule schedule_vw = null;
                if (selectForm.SelectedViewSchedule.EditValue is ViewSchedule)
                {
                    schedule_vw = selectForm.SelectedViewSchedule.EditValue as ViewSchedule;
                }

                List<ElementId> ids = schedule_vw.GetElementIdsInSchedule().ToList();

                // This is the number of element ids in the chosen schedule, not a number of
                // schedules. It is passed to SaveDocument together with the count of resolved
                // elements.
                int selectedSchedules = ids.Count;
                List<Element> elements = new List<Element>();
                elements = HelperFunctions.GetSelectedPridaDor(_doc, ids, MethodBase.GetCurrentMethod()?.ReflectedType?.FullName);
                int selectedAxis = elements.Count;
                string extension = Path.GetExtension(_doc.Document.PathName);
                // Example: model "Site.rvt" and schedule "Cams/L1" give "Site_Cams_L1.rvt", which
                // ChangeExtension turns into "Site_Cams_L1.doc". For an unsaved model the path is
                // empty, which gives "_Cams_L1.doc".
                string name = Path.GetFileNameWithoutExtension(_doc.Document.PathName) + "_";
                name = name + ReplaceInvalidChars(schedule_vw.Name) + extension;
                string file_name = Path.ChangeExtension(name, "doc");
                file_name = ReplaceInvalidChars(file_name);

                Document doc = ExternalCommandData.Application.ActiveUIDocument.Document;

                Locker lock_ = new Locker();
                Autodesk.Revit.DB.View view = doc.ActiveView;
                Level lvl = doc.ActiveView.GenLevel;

                // If none of the schedule's ids resolve, it falls back to the overload that takes
                // no id list.
                if (elements.Count == 0)
                {
                    elements = HelperFunctions.GetSelectedPridaDor(_doc, MethodBase.GetCurrentMethod()?.ReflectedType?.FullName);
                }

                if (elements != null)
                {
                    Schema schema;
                    using (var tran = new Transaction(doc))
                    {
                        tran.SetName("PridaDor");
                        tran.Start();
                        // Extensible storage identifies a schema by its GUID, so changing this
                        // value points the command at a different schema.
                        Guid guid = new Guid("7715E110-67D8-4238-8ABD-5261CE13D803");
                        schema = HelperFunctions.GetOrCreateSchema(guid, doc);
                        tran.Commit();
                    }

                    if (schema == null)
                        return;

                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "Word (2007 and later) (*.docx)|*.docx";
                    sfd.Title = "Save revision schedule to";
                    sfd.FileName = file_name;

                    // Any result other than OK ends the command before a report is built.
                    DialogResult result = sfd.ShowDialog();
                    if (result == DialogResult.OK)
                    { }
                    else
                        return;

                    // Receives the form's image toggle state, the save path, the schema and the
                    // resolved elements.
                    WordDocumentHelper wdh = new WordDocumentHelper(selectForm.ImageToggleSwitch.IsOn, ExternalCommandData.Application.ActiveUIDocument, sfd.FileName, schema, elements);

                    if (wdh.ExportCancelled == true)
                        XtraMessageBox.Show ("Nothing was selected in the schedule", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                    {

                        bool saved = false;
                        string path = sfd.FileName;

                        // Exits only when SaveDocument reports success or when the user cancels
                        // the retry dialog. Each failed save proposes the last path again.
                        while (!saved)
                        {
                            saved = wdh.SaveDocument(path, selectedSchedules, selectedAxis);

                            if (!saved)
                            {
                                SaveFileDialog sfd1 = new SaveFileDialog();
                                sfd1.Filter = "Word (2007 and later) (*.docx)|*.docx";
                                sfd1.Title = "Save report file as";
                                sfd1.FileName = path;

                                DialogResult result1 = sfd1.ShowDialog();
                                if (result1 == DialogResult.OK)
                                {
                                    path = sfd1.FileName;
                                }
                                else
                                {
                                    XtraMessageBox.Show("Report cancelled.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                }

                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // Shows only the message. The finally block then restores the cultures.
                TaskDialog.Show("PelteDexException:", ex.Message);
                return;
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = startingCulture;
                System.Globalization.CultureInfo.CurrentUICulture = startingUICulture;
            }
        }

        /// <summary>
        /// Only ja-JP, ko-KR and zh-CN are switched: their culture and UI culture both become
        /// en-US. For example, "ja-JP" becomes en-US, while "fr-FR" is left unchanged.
        /// </summary>
        private void EarlyAccessProgramEnablement()
        {
            string current = System.Globalization.CultureInfo.CurrentCulture.Name;
            switch (current)
            {
                case "ja-JP":
                    System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
                case "ko-KR":
                    System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
                case "zh-CN":
                    System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
            }
        }

        /// <summary>
        /// Returns true when the schedule contains at least one element of any of the given
        /// categories.
        /// </summary>
        private bool HasElementsOfClass(ViewSchedule schedule, List<BuiltInCategory> bics)
        {
            List<ElementId> ids = schedule.GetElementIdsInSchedule(bics).ToList();
            bool b = ids.Count() > 0;
            bool add;
            if (b == true)
                add = true;
            else
                add = false;

            return add;
        }
        /// <summary>
        /// Replaces each invalid file-name character with one underscore. For example, "a:b?c"
        /// becomes "a_b_c" and "a::b" becomes "a__b".
        /// </summary>
        public string ReplaceInvalidChars(string filename)
        {
            return string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
        }
    }

}
