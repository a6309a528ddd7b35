/*
 * Creates or updates a locked perspective 3D view for each field of view of each selected camera,
 * inside one Revit transaction. Execute validates each camera, then calls CreateCameraView3D per
 * field of view. That method reuses the view linked to the camera and FOV id in extensible
 * storage, or creates one, tags it, then names, orients, crops, clips and hides elements in it.
 * Later views are pinned and have their hideable FOV elements hidden before the single commit. A
 * failure aborts the whole run, and the last view produced is activated at the end.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using ADB = Autodesk.Revit.DB;
using PelteDex.FenbeVos.FormFieldOfView;
using PelteDex.Classes;
using PelteDex.Classes.ModelGroups;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Classes.RevitExtensions.ModelGroups;
using PelteDex.Functions.AxisRevitExtensions;
using PelteDex.Models.SqlModels;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using RevitToolkit.External;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Application = Autodesk.Revit.ApplicationServices.Application;
using PelteDex.RenraBex;
using static PelteDex.Classes.MultiKeyDictionary;
using PelteDex.SearchAndReplace.ClassesPreviosPelteDex;
using PelteDex.RenraBex.ClassesPreviosPelteDex;
using static PelteDex.Classes.Configuration;
using static RevitToolkit.DocumentManager;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions.ParameterServices;
using PelteDex.Model;

namespace PelteDex.FenbeVos.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Command : ExternalCommand
    {
        /// <summary>
        /// Set from the active UI document at the start of Execute and reused for selection, FOV id
        /// collection and activating the final view.
        /// </summary>
        public Autodesk.Revit.UI.UIDocument? _doc = null;
        public Command() { }
        public override void Execute()
        {
            var uidoc = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin(false);
            
            _doc = uidoc.Application.ActiveUIDocument;
            int i = 0;
            Document doc = uidoc.Application.ActiveUIDocument.Document;
            FenbeVo cCamera;
            View? active = uidoc.Application.ActiveUIDocument.Document.ActiveView;
            var level = uidoc.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            var _logg = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _logg.Info("Start NewViewsFromCamerasCommand");
            LogHelper.cmo("Datalogger", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " " + MethodBase.GetCurrentMethod()?.Name);

            List<Autodesk.Revit.DB.View3D> lstOfNewAddedViews = new();
            Autodesk.Revit.DB.View3D? CameraView3D = null;
            List<Autodesk.Revit.DB.Element> selectedarxisinstances = new();
            // A null result ends the command before any transaction or wait form exists.
            selectedarxisinstances = HelperFunctions.GetSelectedFenbeVos(_doc, "Please select ONLY AXIS cameras to create views");
            if (selectedarxisinstances == null) return;
            Transaction t = new(doc);
            try
            {
                t.SetName("NewViewsFromCamerasCommand");
                t.Start();
                // The schema with this fixed GUID is used both to find views already linked to a
                // camera and to tag new ones; without it nothing is done.
                var schema = HelperFunctions.GetOrCreateSchema(new Guid("e6f58dbb-53b0-44aa-8668-cc17265f77ab"), doc);
                if (schema == null) return;
                 ILocked locker = new Locker();
                        // The locker is handed to the wait form, and its IsCanceled flag is
                        // checked at the top of each camera iteration, so cancelling stops after
                        // the current camera.
                        SplashScreenManager.ShowForm(null, typeof(WaitForm1), true, true, false);

                SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SendObject,locker);
                SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedarxisinstances.Count);
                foreach (var fi in selectedarxisinstances)
                {
                    if (locker.IsCanceled) break;
                    var pds = HelperFunctions.ShowFieldOfView(doc, fi);
                    cCamera = new FenbeVo(fi);
                    string camera_name = string.Empty;
                  var paramkam_name= cCamera.FamilyInstance.GetCameraNameParameter();
                    if (paramkam_name != null) camera_name = paramkam_name.AsString(); 
                    i++;
                    SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, i);
                    SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, camera_name);
                    // Invalid cameras are skipped; a message listing the missing parameters
                    // appears only when parameter validation is what failed.
                    if (cCamera.Valid == false)
                    {
                        if (cCamera.ParametersValidated == false)
                        {
                            XtraMessageBox.Show(string.Join(Environment.NewLine, cCamera.MissingParameters), $"missing parameters in {cCamera.ModelName} {cCamera.PartName}");
                        }
                        continue;
                    }

                    // A camera without fields of view gets no view and no progress beyond the
                    // counter.
                    if (cCamera.FOV.Count == 0) continue;
                    // One-based position of the FOV within its camera, passed to GetViewName so
                    // two FOVs of one camera get different names.
                    int n = 1;
                    foreach (var fov in cCamera.FOV)
                    {

                        string id_fov = string.Empty;
                        var paramid_fov = fov.FamilyInstance.GetIDFOVParameter();
                        if (paramid_fov != null) id_fov = paramid_fov.AsString();
                        string newviewName = HelperFunctions.GetViewName(cCamera, n, camera_name, id_fov);
                        // Id of the view already tagged with this camera and FOV id, or null, in
                        // which case CreateCameraView3D creates a new view.
                        ADB.ElementId? currentCameraViewElementId = cCamera.GetAssociated3dView(doc, schema,id_fov);
                        // ErrorMessage goes through a local so it can be passed by ref and written
                        // back after the call.
                        string errmessage = ErrorMessage;
                        var viewcreaterresult = CreateCameraView3D(cCamera, newviewName, currentCameraViewElementId, doc, fov, t, active, schema, id_fov, out CameraView3D, ref errmessage);
                        ErrorMessage = errmessage;
                        if (viewcreaterresult == Result.Failed)
                        {
                            XtraMessageBox.Show($"Fehler bei {MethodBase.GetCurrentMethod()?.DeclaringType?.Name} Error Message: " + ErrorMessage, "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            _logg.Error(ErrorMessage);
                            // Returning here leaves t uncommitted; the finally block disposes it,
                            // which rolls back every view made so far in this run.
                            return;
                        }
                        if (CameraView3D != null) lstOfNewAddedViews.Add(CameraView3D);
                        n++;
                    }
                    // The values collected by ShowFieldOfView before the FOV loop are written back
                    // to their parameters, skipping read-only ones, grouped in a SubTransaction
                    // within t.
                    var showFormElementsCount = pds.Count();
                    if (showFormElementsCount > 0)
                    {
                        using var transactionShowFieldListParameter = new SubTransaction(doc);
                        transactionShowFieldListParameter.Start();
                         foreach(var item in pds)
                        {                            
                            if(item.Parameter.IsReadOnly==false) item.Parameter.Set(item.ShowFieldOfView);

                        }
                        transactionShowFieldListParameter.Commit();
                    }

                }
                // Regenerates after all view edits, before hiding and pinning act on the new
                // views.
                doc.Regenerate();

                var bics = new List<BuiltInCategory>();
                bics.Add(BuiltInCategory.OST_Cameras);
                var filterCat = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);
                var filteredElementCollector = new FilteredElementCollector(doc);
                // All camera elements in the document; each new view is matched to one of them by
                // name below.
                var elements = filteredElementCollector.WhereElementIsNotElementType().WherePasses(filterCat).ToElements().ToList();
                var activeview = uidoc.Application.ActiveUIDocument.ActiveView;
                
                 {
                    // Only views produced in this run are processed; for a two-FOV camera both
                    // views are in the list.
                    foreach (View3D singlecamera in lstOfNewAddedViews)
                    {
                        var ids = HelperFunctions.CollectFOVids(_doc, singlecamera);
                        var idstohide = HelperFunctions.GetCanHideElementIds(singlecamera, ids);
                        if (idstohide.Count > 0) singlecamera.HideElements(idstohide);
                        // A failed name lookup or pin is ignored so the remaining views are still
                        // processed.
                        try
                        { 
                        var el = elements.Where(o => o?.Name == singlecamera?.Name).FirstOrDefault();
                        if ( el!= null) el.Pinned = true;
                        }
                        catch { };
                    }
                }
                // The single commit for all created views, storage entities, parameter writes and
                // pins.
                t.Commit();
            }

            finally
            {
                t.Dispose();
                // Closed here so a failed view or an exception in the camera loop does not leave
                // the wait form open; false means no error when it was never shown.
                SplashScreenManager.CloseForm(false);
            }
            // Switch to the last added view
            {
                // CameraView3D holds the view from the last CreateCameraView3D call that returned
                // one, so that view is shown; it is null when no FOV was processed.
                if (CameraView3D != null)  HelperFunctions.SetActiveView(_doc, CameraView3D);
            }

        }

        /// <summary>
        /// Returns Failed with errmessage set if the name check or crop box step throws; otherwise
        /// out cameraView3D is the reused or new view. It runs inside the caller's started
        /// transaction t.
        /// </summary>
        private Result CreateCameraView3D(FenbeVo cCamera, string viewName, ElementId? currentCameraViewElementId, Document doc, FieldOfView fov, Transaction t, View active, Schema schema, string id_fov, out View3D cameraView3D, ref string errmessage)
        {
            Entity entity = new(schema);
            cameraView3D = null;
            try
            {
                // ValidateViewName gets the transaction and schema as well as the name; any
                // exception is reported and turns into Failed.
                string newName = HelperFunctions.ValidateViewName( doc,  t,  viewName,  cCamera,  schema,  id_fov);
                viewName = newName;
            }
            catch (Exception e)
            {
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(e.Message ?? string.Empty);
                XtraMessageBox.Show($"Fehler in {e.Message}\n line: {e.StackTrace}.\n Exception: {e.GetType()}", "Information", System.Windows.Forms.MessageBoxButtons.OK);
                errmessage = e.Message;
                return Result.Failed;
            }
            View3D? elementView = null;
                // 3D view family types; the first one is used as the type of any newly created
                // perspective view.
                var ffview = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewFamilyType))
                .Select(q => new { Element = q, Type = q as ViewFamilyType })
                .Where(a => a.Type.ViewFamily == ViewFamily.ThreeDimensional).Select(a => a.Type);
                var elements = new FilteredElementCollector(doc)
                .WhereElementIsNotElementType().WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_Views))
                .ToList();
                // When currentCameraViewElementId is null the comparison with each view's int id
                // is false, so sview is null and a new view is created.
                Element? sview = elements.Where(o => o?.Id?.IntegerValue == currentCameraViewElementId?.IntegerValue).FirstOrDefault();
                bool newview = true;
                elementView = sview as View3D;
                if (elementView is null)
                {
                    // newview stays true for a reused view and becomes false for a created one, so
                    // the rename below always runs for created views and for reused views only
                    // when auto-update naming is on.
                    newview=false;
                    elementView = View3D.CreatePerspective(doc, ffview.First().Id);
                }
               
                var exkamerId = schema.GetField(HelperFunctions.cameraSchemaElementId);
                var exFOVid = schema.GetField(HelperFunctions.cameraSchemaFOVID);
                // The camera id and FOV id are written only when both schema fields exist, which
                // is what lets a later run find this view again.
                if (exkamerId != null && exFOVid != null)
                {
                   entity.Set(exFOVid, id_fov);
                entity.Set(exkamerId, cCamera.FamilyInstance.Id);
                elementView.SetEntity(entity);
            }
            if (elementView != null)
            {
                var currentviseble = elementView.GetWorksetVisibility(cCamera.FamilyInstance.WorksetId);
                // Forces the camera's workset visible in the view so the camera's surroundings are
                // not hidden by workset settings.
                if (currentviseble != WorksetVisibility.Visible)  elementView.SetWorksetVisibility(cCamera.FamilyInstance.WorksetId, WorksetVisibility.Visible);
                HelperFunctions.TryAddParameterAutoUpdateViewName(doc);
               var AutoUpdateViewName= HelperFunctions.GetIfAutoUpdateViewName(cCamera);
                if (!newview || AutoUpdateViewName)
                {
                    string proposedName = GetViewName(cCamera, viewName, elementView, elements);

                    // Names containing a forbidden character are stripped of them; if nothing
                    // remains the view keeps its current name.
                    if (!IsValidViewName(proposedName))
                    {
                        string sanitizedName = SanitizeViewName(proposedName);
                        if (!string.IsNullOrEmpty(sanitizedName))  elementView.Name = sanitizedName;
                    }
                    else { elementView.Name = proposedName; }
                }
                // The view is unlocked so orientation and crop box can change, and locked again by
                // SaveOrientationAndLock at the end.
                if (elementView.IsLocked) elementView.Unlock();
                elementView.SetOrientation(fov.ViewOrientation3D);
                double horizontalAngle = (fov.FOVHorisontalAngle == 0) ? fov.Owner.MaxAngle : fov.FOVHorisontalAngle;
                try
                {
                    // A crop box failure returns Failed, which makes Execute abort and roll back
                    // the whole transaction.
                    var cv = HelperFunctions.CreateCropBox(elementView, fov.Width, fov.Height, fov.Distance, fov.ResolutionGuideDistanceMax, fov.CorridorFormat);
                    elementView.CropBox = cv;

                }
                catch (Exception e)
                {
                    errmessage = e.Message;
                    return Result.Failed;
                }
                HelperFunctions.SetFarClip(elementView, fov.DistanceToObject);
                elementView.Pinned = true;
                List<ElementId> elems = new();
                // The camera instance itself is hidden in its own view, only when it can be hidden
                // and is not already.
                if (cCamera.FamilyInstance.CanBeHidden(elementView) && cCamera.FamilyInstance.IsHidden(elementView) == false) elems.Add(cCamera.FamilyInstance.Id);
                if (elems.Count > 0) elementView.HideElements(elems);
                // hide procedure
                if (!elementView.HasViewTemplate())  HelperFunctions.HideViewVisibilitySubCategories(elementView);
                var collids =doc.GetCollisionDetectionDirectShapesIds(elementView);

                if (collids.Count > 0) elementView.HideElements(collids);
                    elementView.SaveOrientationAndLock();
                cameraView3D = elementView;
                
            }
            return Result.Succeeded;
        }
        #region cmd
        /// <summary>
        /// Keeps viewName unless another view already has it; the view being named is excluded, so
        /// keeping its own name is no clash. Example: viewName "Cam1" taken and instance id 12345
        /// gives "Cam1-12345"; if that is also taken the loop tries "Cam1-1", "Cam1-2" and so on,
        /// dropping the id suffix.
        /// </summary>
        private static string GetViewName(FenbeVo a, string viewName, View3D view, List<Element> collection)
        {
            var i = 0;
            var viewNameCandidate = viewName;
            if (collection.Where(e => e?.Name == viewNameCandidate && e.Id.IntegerValue != view.Id.IntegerValue).FirstOrDefault() != null)
                viewNameCandidate = viewName + $"-{a.FamilyInstance.Id.IntegerValue}";

            while (collection.Where(e => e?.Name == viewNameCandidate && e.Id.IntegerValue != view.Id.IntegerValue).FirstOrDefault() != null)
            {
                i++;
                viewNameCandidate = $"{viewName}-{i}";
            }
            return viewNameCandidate;
        }

        /// <summary>
        /// Null or empty is invalid, as is any name containing one of / \ [ ] { } : ; , * | = ?.
        /// </summary>
        public bool IsValidViewName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            var result = Regex.IsMatch(name, @"[/\\\[\]{}:;,*|=?]");
            return !result;
        }

        /// <summary>
        /// Removes each of the characters IsValidViewName rejects, so "Cam:1" becomes "Cam1".
        /// </summary>
        public string SanitizeViewName(string name)
        {
            var sanitizedName = Regex.Replace(name, @"[/\\\[\]{}:;,*|=?]", string.Empty);
            return sanitizedName;
        }
        #endregion
    }
}
