/*
 * Revit external command that builds a Word installation report from a schedule the user picks. It
 * first lists schedules whose category is security devices or electrical equipment. After the user
 * chooses one, it collects that schedule's elements and cameras and makes sure an extensible
 * storage schema exists. It then asks for a save path and hands everything to WordDocumentHelper.
 * Any cancel or empty result ends with Succeeded. Exceptions are shown in a task dialog and return
 * Failed, and the thread culture is put back in every case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelteDex.PridaDor.Forms;
using PelteDex.RenraBex;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using DuoVia.FuzzyStrings;
using log4net;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for the command, so the schema step
    /// below starts its own.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class AxisCameraInstallationReportCommand : Autodesk.Revit.UI.IExternalCommand
    {

        /// <summary>
        /// Set from the active UI document at the start of each Execute run. It is then used for
        /// the collector, the camera lookups and the file name.
        /// </summary>
        public Autodesk.Revit.UI.UIDocument _doc = null;
        public AxisCameraInstallationReportCommand ()
        {
        }

        public Autodesk.Revit.UI.Result Execute ( Autodesk.Revit.UI.ExternalCommandData commandData , ref string message , Autodesk.Revit.DB.ElementSet elements )
        {
            // The cultures are captured before SetCultureInfoTemporarily changes them, so the
            // finally block can restore the caller's values on every exit path.
            var originalCulture = CultureInfo.CurrentCulture;
            var originalUICulture = CultureInfo.CurrentUICulture;
            try
            {
                SetCultureInfoTemporarily ();
                var log = LogManager.GetLogger ( MethodBase.GetCurrentMethod ().DeclaringType );
                log.Info (AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_Started);
                IDictionary<string , string> parametersDictionary = null;
                IDictionary<string , double> parametersMeasuredValues = null;
                // Usage tracking is sent with null parameter and measurement dictionaries; only
                // the event name and the "Type" + divider + "Method" identifier are passed.
                Logger.TrackUsage ( AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_Started , MethodBase.GetCurrentMethod ()?.DeclaringType?.FullName + UsageAttributes.ClassMethodDivider + MethodBase.GetCurrentMethod ()?.Name , parametersDictionary , parametersMeasuredValues );

                XtraForm form = null;
                HelperFunctions.SetDefaultAxisSkin ( false , form );

                _doc = commandData.Application.ActiveUIDocument;

                var viewSchedules = new BindingList<ViewSchedule> ();

                var collector = new Autodesk.Revit.DB.FilteredElementCollector ( _doc.Document );
                foreach ( var schedule in collector.OfClass ( typeof ( ViewSchedule ) ).Cast<ViewSchedule> ().ToList () )
                {
                    // A schedule with no single category (InvalidElementId) is kept only if it
                    // actually lists security device or electrical equipment elements.
                    if ( schedule.Definition.CategoryId != Autodesk.Revit.DB.ElementId.InvalidElementId )
                    {
                        // A non-invalid category id is cast straight to BuiltInCategory and
                        // compared. A schedule matches at most one of the two checks below, so it
                        // is added once.
                        var bic = (Autodesk.Revit.DB.BuiltInCategory)schedule.Definition.CategoryId.IntegerValue;
                        if ( bic == Autodesk.Revit.DB.BuiltInCategory.OST_SecurityDevices )
                        {
                            viewSchedules.Add(schedule);
                        }
                        if ( bic == Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalEquipment )
                        {
                            viewSchedules.Add(schedule);
                        }
                    }
                    else
                    {
                        if ( IsElementCategoriesInScheduleWithLambda ( schedule , new List<Autodesk.Revit.DB.BuiltInCategory> () { Autodesk.Revit.DB.BuiltInCategory.OST_SecurityDevices , Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalEquipment } ) )
                        {
                            viewSchedules.Add(schedule);
                        }
                    }
                }

                // With no matching schedule, the user gets a message box and the command still
                // reports Succeeded.
                if((viewSchedules.Count == 0))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_No_ViewSchedule_Message,AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_No_ViewSchedule_MessageTitle);
                    return Autodesk.Revit.UI.Result.Succeeded;
                }
                ViewScheduleSelectForm viewScheduleSelectForm = new ViewScheduleSelectForm(viewSchedules);
                var result = viewScheduleSelectForm.ShowDialog();
                if(result == DialogResult.Cancel)
                {
                    return Autodesk.Revit.UI.Result.Succeeded;
                }
                // A dialog closed with OK but no schedule chosen leaves EditValue null; this is
                // treated like a cancel.
                if ( viewScheduleSelectForm.SelectedViewSchedule.EditValue == null )
                {
                    return Autodesk.Revit.UI.Result.Succeeded;
                }
                var view = viewScheduleSelectForm.SelectedViewSchedule.EditValue as ViewSchedule;

                // elementCount is every element the schedule lists. modelCameraCount is only those
                // that GetSelectedPridaDor returns. Both counts are passed to SaveDocument.
                var elementIds = view.GetElementIdsInSchedule ().ToList ();
                var elementCount = elementIds.Count;
                var modelCameraCount = 0;
                List<Autodesk.Revit.DB.Element> selectedCameras = new List<Autodesk.Revit.DB.Element>();
                selectedCameras = HelperFunctions.GetSelectedPridaDor ( _doc , elementIds , AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_No_Model_Cameras );
                modelCameraCount = selectedCameras.Count;
                var fileExtension = Path.GetExtension ( _doc.Document.PathName );

                // The document's own extension is appended last, so the ChangeExtension below
                // replaces that part and not a dot inside the view name. Example: "Site.rvt" with
                // view "Cam: L1" gives "Site" + designation + "Cam_ L1" + ".rvt", then ".docx".
                var suggestedFileName = Path.GetFileNameWithoutExtension ( _doc.Document.PathName ) + AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_ReportFromScheduleDesignation + ReplaceInvalidChars ( view.Name ) + fileExtension;
                var initialFileName = Path.ChangeExtension ( suggestedFileName , ".docx" );
                // The whole name is cleaned again because the designation text and document name
                // are not passed through ReplaceInvalidChars above.
                initialFileName = ReplaceInvalidChars ( initialFileName );

                var uidoc = commandData.Application.ActiveUIDocument;
                var doc = uidoc.Document;
                var locker = new Locker ();
                var av = doc.ActiveView;
                var level = doc.ActiveView.GenLevel;

                
                {
                    // If the schedule gave no cameras, the overload without element ids is tried
                    // as a fallback.
                    if ( selectedCameras.Count == 0 )
                    {
                        selectedCameras = HelperFunctions.GetSelectedPridaDor ( _doc , AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_No_Model_Cameras );

                    }

                    if ( selectedCameras != null )
                    {
                        Autodesk.Revit.DB.ExtensibleStorage.Schema schema;
                        using ( var transaction = new Autodesk.Revit.DB.Transaction ( doc ) )
                        {
                            transaction.SetName ( AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_Transaction_Name );
                            transaction.Start ();
                            // The schema lookup runs inside a committed transaction because it may
                            // create the schema in the document. A null schema ends the command
                            // quietly.
                            schema = HelperFunctions.GetOrCreateSchema ( new Guid ( AxisStrings.PridaDor.Axis_Schema_ID ) , doc );
                            transaction.Commit ();
                        }

                        if ( schema == null )
                        {
                            return Autodesk.Revit.UI.Result.Succeeded;
                        }

                        var saveFileDialog1 = new SaveFileDialog
                        {
                            Filter = AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_Save_File_Filter ,
                            Title = AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_Save_To_Directory ,
                            FileName = initialFileName
                        };

                        string exportFileName;
                        // Any dialog result other than OK, such as Cancel, ends the command
                        // without writing a file.
                        var dialogResult = saveFileDialog1.ShowDialog ();
                        if ( dialogResult == DialogResult.OK )
                        {
                            exportFileName = saveFileDialog1.FileName;
                        }
                        else
                        {
                            return Autodesk.Revit.UI.Result.Succeeded;
                        }

                        // The helper takes the form's image toggle state, so the chosen image
                        // option is read here after the select dialog has closed. Its
                        // ExportCancelled flag is checked right after construction.
                        var docHelper = new WordDocumentHelper ( viewScheduleSelectForm.ImageToggleSwitch.IsOn , commandData.Application.ActiveUIDocument , exportFileName , schema , selectedCameras );
                        if ( docHelper.ExportCancelled )
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show ( AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_User_Cancelled ,
                                AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_ExportCancelled_MessageTitle, MessageBoxButtons.OK , MessageBoxIcon.Information );
                        }
                        else
                        {
                            docHelper.SaveDocument ( exportFileName , elementCount , modelCameraCount );
                        }
                    }


                }

                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch ( Exception ex )
            {
                // Any exception inside the try is reported by message only and turned into Failed;
                // the finally block still restores the cultures.
                Autodesk.Revit.UI.TaskDialog.Show ( AxisStrings.PridaDor.AxisCameraInstallationReportCommand_Execute_Unhandled_Exception_Caption , ex.Message );
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                CultureInfo.CurrentCulture = originalCulture;
                CultureInfo.CurrentUICulture = originalUICulture;
            }
        }
        /// <summary>
        /// Only zh-CN, en-GB and it-IT are switched, both culture and UI culture, to en-US; any
        /// other culture is left unchanged. Execute must have saved the originals before calling
        /// this, because nothing here restores them.
        /// </summary>
        private void SetCultureInfoTemporarily ()
        {
            string originalCultureName = CultureInfo.CurrentCulture.Name;
            switch ( originalCultureName )
            {
                case "zh-CN":
                    CultureInfo.CurrentCulture = new CultureInfo ( "en-US" );
                    CultureInfo.CurrentUICulture = new CultureInfo ( "en-US" );
                    break;

                case "en-GB":
                    CultureInfo.CurrentCulture = new CultureInfo ( "en-US" );
                    CultureInfo.CurrentUICulture = new CultureInfo ( "en-US" );
                    break;

                case "it-IT":
                    CultureInfo.CurrentCulture = new CultureInfo ( "en-US" );
                    CultureInfo.CurrentUICulture = new CultureInfo ( "en-US" );
                    break;
            }
        }

        private bool IsElementCategoriesInScheduleWithLambda ( ViewSchedule viewSchedule , List<Autodesk.Revit.DB.BuiltInCategory> categoriesToCheck )
        {
            // Returns true when the schedule yields at least one element id for the given
            // categories. It is used only for schedules that have no single category of their own.
            return viewSchedule.GetElementIdsInSchedule ( categoriesToCheck ).Count () > 0 ? true : false;
        }
        public string ReplaceInvalidChars ( string filename )
        {
            // Each invalid file-name character becomes one underscore, and neighbouring invalid
            // characters are not merged. For example, "a/b:c" gives "a_b_c" and "a//b" gives
            // "a__b". A null filename throws, since Split is called on it.
            return string.Join ( "_" , filename.Split ( Path.GetInvalidFileNameChars () ) );
        }
    }






}
