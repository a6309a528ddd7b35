/*
 * Revit command that builds or refreshes one perspective 3D view for each field of view of each
 * selected camera, all inside one transaction. Execute walks the selected cameras with a
 * DevExpress wait form showing progress and offering a cancel. For each valid camera, Create3dView
 * either reuses the view linked to that camera and field-of-view id or creates a new one. It then
 * tags the view through an extensible-storage entity, sets its name, orientation, crop box and far
 * clip, hides the camera in it and locks it. After the loop, Execute hides further elements in
 * every collected view, pins the matching camera elements, commits, and activates the last view
 * produced.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using System.Linq;
using Autodesk.Revit.Attributes;
using PelteDex.Classes;
using System.Collections.Generic;
using PelteDex.RenraBex;
using log4net;
using System.Reflection;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors;
using System.Text.RegularExpressions;


namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Command : IExternalCommand
    {
        public UIDocument _doc;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            View v = doc.ActiveView;

            var log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            log.Info("AZ01.Commands.AxisProductBrowser.Command");

            string q = AnalyticsHelper.GetActiveDocumentHost();
            string eventName = $"{MethodInfo.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodInfo.GetCurrentMethod()?.Name}";
            TelemetryReporter.TrackEvent(q, eventName, null, null);


            // Collects every view that Create3dView returns across all cameras, so that the
            // hide-and-pin pass after the loop can reach each of them.
            List<View3D> view3Ddefault = new List<View3D>();
            // Each Create3dView call overwrites this. After the loop it holds the last view
            // produced, which is the one activated at the end.
            View3D? view3D = null;

            // get selected cameras
            List<Element> selectedAxisCameras = new List<Element>();
            selectedAxisCameras = HelperFunctions.GetSelectedAxisCameras(_doc, "Show Field of View");
            // When no cameras come back, no transaction is opened and the command still reports
            // Succeeded.
            if (selectedAxisCameras != null)
            {
                using (Transaction t = new Transaction(doc))
                {
                    t.SetName("Axis Show Field of View");
                    t.Start();

                    // create schema if not exists
                    var schema = HelperFunctions.GetOrCreateSchema(new Guid("52fd89dc-8e72-496f-8a48-bad7ee1660c0"), doc);
                    // This return leaves the using block with the transaction started but not
                    // committed, so disposing it rolls the transaction back. The wait form has not
                    // been shown yet, so there is nothing to close.
                    if (schema is null)
                    {
                        return Result.Failed;
                    }
                    // The Locker is handed to the wait form through SendObject. The loop checks
                    // IsCanceled before each camera, so a cancel stops before the next camera, and
                    // the views already built are still committed below.
                    var locker = new Locker();
                    SplashScreenManager.ShowForm(null, typeof(WaitForm1), true, true);
                    SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SendObject, locker);
                    // The maximum is the camera count, and progress rises once per camera,
                    // including invalid ones. With 4 cameras the bar moves 1, 2, 3, 4.
                    SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetMaxValue, selectedAxisCameras.Count);
                    int progress = 0;
                    foreach (Element eCurrentCamera in selectedAxisCameras)
                    {
                        if (locker.IsCanceled)
                        {
                            break;
                        }
                        // This is called for every camera before the validity check. Its parameter
                        // values are written back only for valid cameras that have at least one
                        // field of view, and only after their views are built.
                        List<ParameterDetails> parameterDetails = HelperFunctions.ShowFieldOfView(doc, eCurrentCamera);
                        AxisCamera axisCamera = new AxisCamera(eCurrentCamera);
                        string axiscameraname = String.Empty;
                        Parameter cameraNameParam = axisCamera.FamilyInstance.GetCameraNameParameter();
                        if (cameraNameParam is not null)
                        {
                            axiscameraname = cameraNameParam.AsString();
                        }
                        progress++;
                        SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgress, progress);
                        SplashScreenManager.Default.SendCommand(WaitForm1.WaitFormCommand.SetProgressText, axiscameraname);


                        // An invalid camera produces a message only when its parameters failed
                        // validation; any other invalid camera is skipped silently. Either way no
                        // view is made and the loop goes on.
                        if (!axisCamera.Valid)
                        {
                            if (!axisCamera.ParametersValidated)
                            {
                                XtraMessageBox.Show(string.Join(Environment.NewLine, axisCamera.MissingParameters), $"Parameters in {axisCamera.ModelName} - {axisCamera.PartName} missing");
                            }
                        }
                        else
                        {
                            if (axisCamera.FOV.Count > 0)
                            {
                                axisCamera.DeleteCollisionDetection();
                                // This is the one-based position of the field of view within this
                                // camera and goes into the generated view name: the first field of
                                // view is 1, the second 2.
                                int FOVi = 1;
                                foreach (FieldOfView fov in axisCamera.FOV)
                                {
                                    string FOVid = String.Empty;
                                    Parameter idfovParam = fov.FamilyInstance.GetIDFOVParameter();
                                    if (idfovParam is not null)
                                    {
                                        FOVid = idfovParam.AsString();
                                    }

                                    string viewName = HelperFunctions.GetViewName(axisCamera, FOVi, axiscameraname, FOVid);

                                    // if a view already exists, update its field of view
                                    ElementId viewid = axisCamera.GetAssociated3dView(doc, schema, FOVid);
                                    
                                    var result = Create3dView(axisCamera, viewName, viewid, doc, fov, t, v, schema, FOVid, out view3D, ref message);
                                    // A failure closes the wait form and returns from inside the
                                    // using block. The transaction is then rolled back, which
                                    // discards the views already built for earlier cameras as
                                    // well.
                                    if (result == Result.Failed)
                                    {
                                        SplashScreenManager.CloseForm(false);
                                        return Result.Failed;
                                    }
                                    if (view3D is not null)
                                    {
                                        view3Ddefault.Add((View3D)view3D);
                                    }
                                    FOVi++;
                                }
                                if (parameterDetails.Count() > 0)
                                {
                                    // The values from ShowFieldOfView are applied in a
                                    // sub-transaction of the open transaction, and read-only
                                    // parameters are skipped instead of being set.
                                    using (SubTransaction subTransaction = new SubTransaction(doc))
                                    {
                                        subTransaction.Start();
                                        foreach (ParameterDetails pd in parameterDetails)
                                        {
                                            if (!pd.Parameter.IsReadOnly)
                                            {
                                                pd.Parameter.Set(pd.ShowFieldOfView);
                                            }
                                        }
                                        subTransaction.Commit();
                                    }
                                }
                            }
                        }
                    }
                    // The document is regenerated once, after all cameras, rather than after each
                    // view.
                    doc.Regenerate();


                    // pin the created 3d views
                    ElementCategoryFilter categoryFilterPin = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);
                    // Every non-type element in the Cameras category is gathered once. Below, each
                    // view is matched to one of them by name.
                    List<Element> ViewsToPin = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(categoryFilterPin).ToElements().ToList();

                    foreach (View3D cam in view3Ddefault)
                    {
                        List<ElementId> axisCameraFOVids = HelperFunctions.CollectFOVids(_doc, cam);
                        // The hide list is built from the field-of-view ids collected for this
                        // view; HideElements is called only when that list is not empty.
                        List<ElementId> elementIds = HelperFunctions.GetCanHideElementIds(cam, axisCameraFOVids);
                        if (elementIds.Count > 0)
                        {
                            cam.HideElements(elementIds);
                        }

                        // pin if not yet pinned
                        try
                        {
                            // The match is by name and takes the first hit, so when two camera
                            // elements share a name only one is pinned. The empty catch keeps a
                            // failed pin from stopping the commit.
                            Element? viewToPinOrUnpin = ViewsToPin.Where(e => e.Name == cam.Name).FirstOrDefault();
                            if (viewToPinOrUnpin is not null)
                            {
                                viewToPinOrUnpin.Pinned = true;
                            }
                        }
                        catch { }
                    }
                    // The commit covers the views, the entities, the parameter values and the pins
                    // together.
                    t.Commit();
                }
                // The wait form is closed only after the commit. On the early failure paths it is
                // closed before returning, or was never shown.
                SplashScreenManager.CloseForm(false);



                // view3D stays null when no view was produced, for example when every camera was
                // invalid or the cancel came before the first one. The active view then stays as
                // it was.
                if (view3D is not null)
                {
                    // go to new camera view
                    HelperFunctions.SetActiveView(_doc, view3D);
                }
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// This relies on the caller's open transaction and is given that transaction for name
        /// validation. On every Failed path the out view3D stays null; it is assigned only after
        /// the view has been fully set up and locked.
        /// </summary>
        private Result Create3dView(AxisCamera axisCamera, string viewName, ElementId viewId, Document doc, FieldOfView fieldOfView, Transaction trans, View view, Autodesk.Revit.DB.ExtensibleStorage.Schema schema, string idfov, out View3D view3D, ref string out_message)
        {
            ElementId cameraId = viewId;

            Autodesk.Revit.DB.ExtensibleStorage.Entity entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(schema);

            view3D = null;

            try
            {
                // Any exception from name validation is logged, shown with its stack trace and
                // copied into out_message. Failed is then returned, which makes the caller roll
                // back.
                string name = HelperFunctions.ValidateViewName(doc, trans, viewName, axisCamera, schema, idfov);
                viewName = name;
            }
            catch (Exception e)
            {
                LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType).Error(e.Message ?? string.Empty);
                XtraMessageBox.Show($"An error has occured during the ValidateViewName method: {e.Message}{Environment.NewLine}{e.GetType()}{Environment.NewLine}{e.StackTrace}", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                out_message = e.Message;
                return Result.Failed;
            }

            View3D view3Dd = null;

            FilteredElementCollector collector = new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType));
            // Only ViewFamilyType elements of the three-dimensional family are kept. The first of
            // them is used when a new perspective view has to be created.
            IEnumerable<ViewFamilyType> crTypes = from elem in collector
                                                  let type = elem as ViewFamilyType
                                                  where type != null && type.ViewFamily == ViewFamily.ThreeDimensional
                                                  select type;
            ElementCategoryFilter filterView = new ElementCategoryFilter(BuiltInCategory.OST_Views);
            List<Element> ViewToLookFor = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(filterView).ToElements().ToList();
            // Views are matched by integer id value. A null cameraId makes the right side null,
            // which equals no element's id, so a new view is created. An id with no view behind it
            // gives the same result.
            Element? ViewAlreadyExists = ViewToLookFor.Where(a => a?.Id?.IntegerValue == cameraId?.IntegerValue).FirstOrDefault();
            bool viewAlreadyExists = true;
            view3Dd = ViewAlreadyExists as View3D;
            if (view3Dd is null)
            {
                viewAlreadyExists = false;
                // First() needs at least one three-dimensional ViewFamilyType in the document, or
                // it throws.
                view3Dd = Autodesk.Revit.DB.View3D.CreatePerspective(doc, crTypes.First().Id);
            }



            Autodesk.Revit.DB.ExtensibleStorage.Field field1 = schema.GetField(HelperFunctions.cameraSchemaElementId); // ElementID
            Autodesk.Revit.DB.ExtensibleStorage.Field field2 = schema.GetField(HelperFunctions.cameraSchemaFOVID); // FOV ID - ex DCFOV30
            // Both fields must exist in the schema; otherwise the view is left without the entity
            // linking it to the camera instance and field-of-view id.
            if ((field1 is not null) && (field2 is not null))
            {
                entity.Set(field2, idfov);
                entity.Set(field1, axisCamera.FamilyInstance.Id);
                view3Dd.SetEntity(entity);
            }


            if (view3Dd is not null)
            {
                // The camera instance's workset is made visible in the view.
                if (view3Dd.GetWorksetVisibility(axisCamera.FamilyInstance.WorksetId) != WorksetVisibility.Visible)
                {
                    view3Dd.SetWorksetVisibility(axisCamera.FamilyInstance.WorksetId, WorksetVisibility.Visible);
                }

                HelperFunctions.TryAddParameterAutoUpdateViewName(doc);
                bool paramChkResult = HelperFunctions.GetIfAutoUpdateViewName(axisCamera);

                // A new view is always named. An existing view is renamed only when the camera's
                // auto-update flag is set, so otherwise a name that was edited by hand is kept.
                if ((!viewAlreadyExists) || (paramChkResult))
                {
                    string? GetAutoUpdateViewName = GetAutoUpdateViewNameString(axisCamera, viewName, view3Dd, ViewToLookFor);
                    // Forbidden characters are stripped. For example "Cam:1 [A]" becomes "Cam1 A".
                    // If stripping leaves nothing, the view keeps its current name.
                    if (!IsValidViewName(GetAutoUpdateViewName))
                    {
                        string? new_viewname = SanitizeViewName(GetAutoUpdateViewName);
                        if (!String.IsNullOrEmpty(new_viewname))
                        {
                            view3Dd.Name = new_viewname;
                        }
                    }
                    else
                    {
                        view3Dd.Name = GetAutoUpdateViewName;
                    }
                }

                // The view is unlocked so that its orientation can be changed.
                // SaveOrientationAndLock at the end locks it again.
                if (view3Dd.IsLocked)
                {
                    view3Dd.Unlock();
                }

                view3Dd.SetOrientation(fieldOfView.ViewOrientation3D);

                try
                {
                    // A crop box failure returns Failed after the view may already have been
                    // created and renamed; the caller's rollback removes those changes.
                    view3Dd.CropBox = HelperFunctions.CreateCropBox(view3Dd, fieldOfView.Width, fieldOfView.Height, fieldOfView.Distance, fieldOfView.ResolutionGuideDistanceMax, fieldOfView.CorridorFormat);
                }
                catch (Exception e)
                {
                    out_message = e.Message;
                    return Result.Failed;
                }

                HelperFunctions.SetFarClip(view3Dd, fieldOfView.DistanceToObject);
                view3Dd.Pinned = true;

                // hide camera family instance in view
                List<ElementId> FOVids = new List<ElementId>();
                // The camera instance is added to the hide list only when it can be hidden in this
                // view and is not hidden already, so a view that is refreshed is not hidden twice.
                if ((axisCamera.FamilyInstance.CanBeHidden(view3Dd)) && (!axisCamera.FamilyInstance.IsHidden(view3Dd)))
                {
                    FOVids.Add(axisCamera.FamilyInstance.Id);
                }
                if (FOVids.Count > 0)
                {
                    view3Dd.HideElements(FOVids);
                }


                // Subcategory visibility is adjusted directly only when no view template controls
                // the view.
                if (!PelteDex.Classes.RevitExtensions.ViewExtension.HasViewTemplate(view3Dd))
                {
                    HelperFunctions.HideViewVisibilitySubCategories(view3Dd);
                }
                    
                view3Dd.SaveOrientationAndLock();

                view3D = view3Dd;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// The view itself is excluded from the clash checks by id, so a refreshed view can keep
        /// its current name. On a clash the camera instance id is appended first; if that still
        /// clashes, the name becomes the base name with (1), (2) and so on, built from the base
        /// name. Example: "Cam 1" is taken and the instance id is 12345, so "Cam 1 12345" is tried;
        /// if that is also taken, "Cam 1 (1)" follows.
        /// </summary>
        private static string? GetAutoUpdateViewNameString(AxisCamera axisCamera, string viewName, View3D view3Dd, List<Element> ViewToLookFor)
        {
            Element? alreadyexists = ViewToLookFor.Where(e => e.Name == viewName).Where(e => e.Id.IntegerValue != view3Dd.Id.IntegerValue).FirstOrDefault();
            string? viewNameString = viewName;
            if (alreadyexists is not null)
            {
                viewNameString = viewName + " " + axisCamera.FamilyInstance.Id.IntegerValue.ToString();
            }
            int idx = 0;
            while (ViewToLookFor.Where(e => e.Name == viewNameString).Where(e => e.Id.IntegerValue != view3Dd.Id.IntegerValue).FirstOrDefault() is not null)
            {
                idx++;
                viewNameString = $"{viewName} ({idx})";
            }
            return viewNameString;
        }

        public bool IsValidViewName(string name)
        {
            // A null or empty name counts as invalid, so the caller falls back to sanitizing it.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // The name is valid only if it contains none of these characters: backslash, colon,
            // braces, brackets, pipe, semicolon, angle brackets, question mark, backtick and
            // tilde.
            return !Regex.IsMatch(name, @"[\\:{}\[\]|;<>?`~]");
        }
        public string SanitizeViewName(string name)
        {
            // This removes exactly the set of characters that IsValidViewName rejects, so a
            // sanitized non-empty name passes that check.
            return Regex.Replace(name, @"[\\:{}\[\]|;<>?`~]", string.Empty);
        }
    }
}
