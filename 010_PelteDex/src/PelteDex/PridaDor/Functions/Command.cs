/*
 * Runs as a Revit external command that, for each selected element, builds or reuses one locked
 * perspective 3D view per field of view of the camera it wraps. Execute drives the loop inside one
 * manual Transaction and reports progress to a wait form that shares a Locker object for
 * cancellation. Create3Dview does the work for each view and tags it with an extensible-storage
 * entity holding the camera element id and the field-of-view id. CreateName, IsValidViewName and
 * SanitizeViewName keep view names unique and free of the characters in the shared character
 * class. After the loop, helper-chosen elements are hidden in the new views, and the last view
 * built becomes active once the transaction commits.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.RenraBex;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command, so Execute must start and
    /// commit its own before changing the model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Command : IExternalCommand
    {
        /// <summary>
        /// Set on every Execute call and passed to the helpers that need the UI document rather
        /// than the database document.
        /// </summary>
        public UIDocument _doc = null;

        /// <summary>
        /// Returns Succeeded when nothing is selected, on cancel, or when the schema cannot be
        /// obtained; returns Failed only when Create3Dview fails, and then closes the wait form
        /// first and leaves the transaction uncommitted.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;

            // Counts elements for the progress bar; it is incremented before the validity checks,
            // so skipped cameras still advance the bar.
            int i = 0;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Command Show Fields of View");
            Telemetry.TrackEvent("Command Show Fields of View", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " - " + MethodBase.GetCurrentMethod()?.Name, null, null);


            var viewstwoD = new List<View3D>();
            View3D lastView = null;
            var Pridador = new List<Element>();
            // A null result means there is no usable selection, and the whole command then does
            // nothing.
            Pridador = HelperFunctions.GetSelectedPridaDor(_doc, "Show Fields of View");
            if (Pridador != null)
            {
                // Handed to the wait form with SendObject; the loop reads its IsCanceled flag
                // before each element.
                var locker = new Locker();

                using (Transaction trans = new Transaction(doc))
                {
                    trans.SetName("PridaDor");
                    trans.Start();
                    var view = doc.ActiveView; 
                    var genlevel = doc.ActiveView.GenLevel;

                    // Fixed schema identity; views are tagged with entities of this schema in
                    // Create3Dview.
                    Guid schemaGuid = new Guid("48fb5a40-202f-11e8-b467-0ed5f89f718b");
                    Autodesk.Revit.DB.ExtensibleStorage.Schema schema = HelperFunctions.GetOrCreateSchema(schemaGuid, doc);

                    if (schema == null) { return Autodesk.Revit.UI.Result.Succeeded; }

                    SplashScreenManager.ShowForm(null, typeof(global::PelteDex.RenraBex.WaitForm1), true, true);
                    SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);

                    // The bar's maximum is the number of selected elements, one step per element
                    // and not per field of view.
                    SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, Pridador.Count);

                    foreach (Element el in Pridador)
                    {

                        // Cancellation is checked only between elements, so the element already
                        // started is always finished.
                        if (locker.IsCanceled)
                        {
                            break;
                        }

                        // The show-field-of-view values are read before any view is made and
                        // written back only after all of this camera's views succeed.
                        var parameters = HelperFunctions.ShowFieldOfView(doc, el);
                        var axisCamera = new AxisCamera(el);

                        string capture = string.Empty;

                        // An empty string is used when the camera has no name parameter; the name
                        // feeds the progress text and the view names.
                        var cameraname = axisCamera.FamilyInstance.GetCameraNameParameter();

                        if (cameraname != null)
                        {
                            capture = cameraname.AsString();
                        }

                        i++;

                        SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, i);
                        SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, capture);

                        // An invalid camera is skipped; the message box appears only when
                        // parameter validation failed, and other invalid cases are skipped
                        // silently.
                        if (!axisCamera.Valid)
                        {
                            if (!axisCamera.ParametersValidated)
                            {
                                XtraMessageBox.Show(string.Join(Environment.NewLine, axisCamera.MissingParameters), String.Format("Not able to find correct parameters on {0} - {1} camera ", axisCamera.ModelName, axisCamera.PartName));
                            }
                            continue;
                        }

                        // A camera with no fields of view gets no views, and its parameter writes
                        // below are skipped as well.
                        if (axisCamera.FOV.Count == 0)
                        {
                            continue;
                        }

                        axisCamera.DeleteCollisionDetection(false, view);
                        // A 1-based index per camera, so a camera with three fields of view passes
                        // 1, 2 and 3 to GetViewName.
                        int fovviewI = 1;
                        foreach (var fov in axisCamera.FOV)
                        {
                            string capturefov = string.Empty;
                            var idparameter = fov.FamilyInstance.GetIDFOVParameter();
                            if (idparameter != null)
                            {
                                capturefov = idparameter.AsString();
                            }

                            var viewName = HelperFunctions.GetViewName(axisCamera, fovviewI, capture, capturefov);
                            var associated3dView = axisCamera.GetAssociated3dView(doc, schema, capturefov);
                            // A single failed view ends the whole command, so views from earlier
                            // cameras are not committed either.
                            Result result = Create3Dview(axisCamera, viewName, associated3dView, doc, fov, trans, view, schema, capturefov, out lastView, ref message);

                            if (result == Autodesk.Revit.UI.Result.Failed)
                            {
                                SplashScreenManager.CloseForm(false);
                                return Autodesk.Revit.UI.Result.Failed;
                            }

                            // Collected for the hiding and pinning pass that follows the
                            // regeneration.
                            if (lastView != null)
                            {
                                viewstwoD.Add(lastView);
                            }

                            fovviewI++;
                        }

                        // Writes are grouped in a SubTransaction inside the open transaction;
                        // read-only parameters are left unchanged.
                        if (parameters.Count() > 0)
                        {
                            using (SubTransaction subTrans = new SubTransaction(doc))
                            {
                                subTrans.Start();

                                foreach (var item in parameters)
                                {
                                    if (!item.Parameter.IsReadOnly)
                                    {
                                        item.Parameter.Set(item.ShowFieldOfView);
                                    }
                                }
                                subTrans.Commit();
                            }
                        }
                    }


                    // Brings the model up to date after the view and parameter changes, so the
                    // collectors and hide calls below see them.
                    doc.Regenerate();
                    var elementIds = new List<BuiltInCategory>();
                    elementIds.Add(BuiltInCategory.OST_Cameras);
                    var filter = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);
                    var collector = new FilteredElementCollector(doc);
                    // Camera-category elements are collected once and matched to each view by name
                    // in the loop below.
                    var cameraElements = collector.WhereElementIsNotElementType().WherePasses(filter).ToElements().ToList();
                    var activeView = commandData.Application.ActiveUIDocument.ActiveView;
                  

                    foreach (var view3D in viewstwoD)
                    {
                        // The helper chooses the field-of-view elements, and only those that
                        // GetCanHideElementIds returns are hidden.
                        var FOVelementIds = HelperFunctions.CollectFOVids(_doc, view3D, null);
                        var hideElementIds = HelperFunctions.GetCanHideElementIds(view3D, FOVelementIds);
                        if (hideElementIds.Count > 0)
                        {
                            view3D.HideElements(hideElementIds);
                        }

                        try
                        {
                            // Pins the camera element whose name equals the view's name; any
                            // exception is swallowed so the remaining views are still handled.
                            var element = cameraElements.Where(q => q?.Name == view3D?.Name).FirstOrDefault();
                            if (element != null)
                            {
                                element.Pinned = true;
                            }
                        }
                        catch { }
                    }

                    // Everything created above is committed together as the single undo step
                    // "PridaDor".
                    trans.Commit();
                }



                SplashScreenManager.CloseForm(false);

                if (lastView != null)
                {
                    // Activation happens after the commit, so the view it switches to already
                    // exists in the document.
                    HelperFunctions.SetActiveView(_doc, lastView);
                }
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Returns Failed when view-name validation throws or the crop box cannot be set, with v3d
        /// left null; otherwise v3d is the created or reused view.
        /// </summary>
        private Result Create3Dview(AxisCamera cam, string viewName, ElementId associated3dView, Document doc, FieldOfView fov, Transaction trans, View activeView3dView, Autodesk.Revit.DB.ExtensibleStorage.Schema schema, string fovid, out View3D v3d, ref string errorMessage)
        {
            View3D view3D = null;

            // Filled and attached only if the schema has both required fields.
            Autodesk.Revit.DB.ExtensibleStorage.Entity entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(schema);

            v3d = null;

            try
            {
                // Any exception here is logged and shown with its type and stack trace, and then
                // the method fails.
                viewName = HelperFunctions.ValidateViewName(doc, trans, viewName, cam, schema, fovid);
            }
            catch (Exception ex)
            {
                log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
                XtraMessageBox.Show(string.Format("{0}{1}{2}{3}", ex.Message, Environment.NewLine, ex.GetType(), ex.StackTrace), "PelteDex Error", MessageBoxButtons.OK);
                errorMessage = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }

            view3D = null;

            // Perspective creation takes the first 3D view family type, so the document needs at
            // least one.
            var viewtypes = new FilteredElementCollector(doc)
            .OfClass(typeof(ViewFamilyType))
            .Select((e) => new { e, tq = e as ViewFamilyType })
            .Where((e) => e.tq.ViewFamily == ViewFamily.ThreeDimensional)
            .Select(q => q.tq);

            ElementCategoryFilter viewFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // All views are listed once and used both to find the associated view and to keep
            // names unique.
            var views = collector.WhereElementIsNotElementType().WherePasses(viewFilter).ToElements().ToList();
            // A null associated3dView matches no view, so a new perspective view is created.
            var sameElevationAssociatedView = views.Where(q => q?.Id?.IntegerValue == associated3dView?.IntegerValue).FirstOrDefault();

            // True means an existing view is reused, and its name then changes only when
            // auto-update is on.
            bool hasBeenCreatedYet = true;
            view3D = sameElevationAssociatedView as View3D;

            if (view3D == null)
            {
                hasBeenCreatedYet = false;
                view3D = View3D.CreatePerspective(doc, viewtypes.First().Id);

            }


            var fieldSchemaElementId = schema.GetField(HelperFunctions.cameraSchemaElementId);
            var fieldSchemaFOVID = schema.GetField(HelperFunctions.cameraSchemaFOVID);

            // Setting the entity replaces any earlier entity of this schema on the view,
            // refreshing the camera and field-of-view link.
            if (fieldSchemaElementId != null && fieldSchemaFOVID != null)
            {
                entity.Set<string>(fieldSchemaFOVID, fovid);
                entity.Set<ElementId>(fieldSchemaElementId, cam.FamilyInstance.Id);
                view3D.SetEntity(entity);
            }

            // Set View Settings
            if (view3D != null)
            {
                // The camera's workset is forced visible in the view so the camera's context
                // shows.
                WorksetVisibility camvisibility = view3D.GetWorksetVisibility(cam.FamilyInstance.WorksetId);

                if (camvisibility != WorksetVisibility.Visible)
                {
                    view3D.SetWorksetVisibility(cam.FamilyInstance.WorksetId, WorksetVisibility.Visible);
                }

                HelperFunctions.TryAddParameterAutoUpdateViewName(doc);

                var AutoUpdateOn = HelperFunctions.GetIfAutoUpdateViewName(cam);

                // New views are always named; reused views are renamed only when this camera has
                // auto-update on, otherwise their current names stay.
                if (!hasBeenCreatedYet || AutoUpdateOn)
                {
                    // For example "Cam [A]" fails the check, is sanitized to "Cam A", and is then
                    // made unique; if the final name sanitizes to empty, the view keeps its
                    // current name.
                    var name = CreateName(cam, IsValidViewName(viewName) ? viewName : SanitizeViewName(viewName), view3D, views);

                    if (!IsValidViewName(name))
                    {
                        var sanitizecamname = SanitizeViewName(name);

                        if (!string.IsNullOrEmpty(sanitizecamname))
                        {
                            view3D.Name = sanitizecamname;
                        }
                    }
                    else
                    {
                        view3D.Name = name;
                    }
                }

                // Unlock View
                if (view3D.IsLocked)
                {
                    // A locked view's orientation cannot be changed, so it is unlocked here and
                    // locked again by SaveOrientationAndLock at the end.
                    view3D.Unlock();
                }

                // Set Orientation
                view3D.SetOrientation(fov.ViewOrientation3D);

                // The horizontal angle falls back to the owner's MaxAngle when the field of view
                // reports zero.
                var angle = 0d;

                if (fov.FOVHorisontalAngle != 0)
                {
                    angle = fov.FOVHorisontalAngle;
                }
                else
                {
                    angle = fov.Owner.MaxAngle;
                }

                // Create Crop BOx
                try
                {
                    // A crop box failure fails the method, and Execute then ends the whole
                    // command.
                    view3D.CropBox = HelperFunctions.CreateCropBox(view3D, fov.Width, fov.Height, fov.Distance, fov.ResolutionGuideDistanceMax, fov.CorridorFormat);
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                    return Autodesk.Revit.UI.Result.Failed;
                }
                // The far clip is set to the field of view's distance to the object.
                HelperFunctions.SetFarClip(view3D, fov.DistanceToObject);

                // Pin View
                view3D.Pinned = true;

                // Hide Camera
                List<ElementId> hideViews = new List<ElementId>();

                // The camera is hidden in its own view only when hiding is allowed and it is not
                // hidden already.
                if (cam.FamilyInstance.CanBeHidden(view3D) && !cam.FamilyInstance.IsHidden(view3D))
                {
                    hideViews.Add(cam.FamilyInstance.Id);
                }

                if (hideViews.Count > 0)
                {
                    view3D.HideElements(hideViews);
                }

                // Subcategory visibility is changed only for views without a template.
                if (!view3D.HasViewTemplate())
                {
                    HelperFunctions.HideViewVisibilitySubCategories(view3D);
                }

                // Lock Rotation
                view3D.SaveOrientationAndLock();


                v3d = view3D;
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Builds a name no other view uses, ignoring view3D itself so a reused view can keep its
        /// name. Example: another view is already named "Cam" and the camera id is 4711, so it
        /// tries "Cam-4711"; if that is also taken, it tries "Cam-1", then "Cam-2", and so on,
        /// still starting from "Cam".
        /// </summary>
        private static string CreateName(AxisCamera cam, string viewName, View3D view3D, List<Element> views)
        {
            var startViewName = viewName;
            int i = 0;
            if (views.Where(q => q?.Name == viewName && q.Id.IntegerValue != view3D.Id.IntegerValue).FirstOrDefault() != null)
            {
                viewName = viewName + "-" + cam.FamilyInstance.Id.IntegerValue.ToString();
            }

            while (views.Where(q => q?.Name == viewName && q.Id.IntegerValue != view3D.Id.IntegerValue).FirstOrDefault() != null)
            {
                i++;
                viewName = string.Format("{0}-{1}", startViewName, i);
            }

            return viewName;
        }

        /// <summary>
        /// Empty or null names are rejected, as is any name with one of the listed characters.
        /// </summary>
        public bool IsValidViewName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false; // View name cannot be empty
            }

            // Check for invalid characters: \ : { } [ ] | ; < > ? ` ~
            return !Regex.IsMatch(name, @"[\\:{}\[\]\|;<>?`~]");
        }

        /// <summary>
        /// Removes the same characters that IsValidViewName rejects, so "A:B?" becomes "AB"; the
        /// result can be empty.
        /// </summary>
        public string SanitizeViewName(string name)
        {
            // Remove invalid characters: \ : { } [ ] | ; < > ? ` ~
            return Regex.Replace(name, @"[\\:{}\[\]\|;<>?`~]", string.Empty);
        }
    }
}
