/*
 * Runs in a floor plan and, for each selected camera element, builds or updates one perspective 3D
 * view per field of view and draws the field-of-view geometry. Execute checks the active view,
 * collects the selection and opens one Transaction for all cameras. Inside it, each camera gets
 * its ID parameters set, is wrapped in an AxisCamera, is skipped if unsupported, invalid or
 * without FOV data, and then has each FOV passed to CreateOrModifyView. Execute stores the active
 * UIDocument in _doc, which CreateOrModifyView reads, so the view work only runs from Execute.
 * After the loop, the cameras and FOV elements are hidden in the active view, the transaction is
 * committed, and unsupported families are listed to the user.
 */
using PelteDex.Classes.RevitExtensions;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.ExtensibleStorage;


namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so every model
    /// change below runs inside the Transaction started in Execute.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCollisionDomainCommand : IExternalCommand
    {
        /// <summary>
        /// Set at the start of Execute and read by CreateOrModifyView when it collects FOV ids, so
        /// it is only meaningful during an Execute call.
        /// </summary>
        public UIDocument _doc = null;

        public AxisCollisionDomainCommand() { }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            // Holds distinct family names of cameras without collision-domain support, for the
            // summary shown after commit.
            var _invalidFamilyNames = new List<string>();

            //Always use new default skin;
            HelperFunctions.SetDefaultAxisSkin();

            // get active doc ember

            _doc = commandData.Application.ActiveUIDocument;
            Document doc = commandData.Application.ActiveUIDocument.Document;

            // The as-cast gives null for any view that is not a ViewPlan, such as 3D views,
            // sections or sheets, so the check below rejects those as well as ceiling plans.
            var currentView = doc.ActiveView as ViewPlan;

            if (currentView is null || currentView.ViewType == ViewType.CeilingPlan)
            {
                XtraMessageBox.Show("Use this command in the floor plan view");
                // Returned before any transaction exists, so nothing in the model has changed.
                return Result.Cancelled;
            }

     
            var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // Log
            logger.Info("[" + MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name + "()]");

            Telemetry.TrackEvent("[" + MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name + "()]", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);


            // Get all selected AxisCamera's
            List<Element> allPridaDor = new List<Element>();
            // A null or empty result skips all processing, and Execute still returns Succeeded at
            // the end.
            allPridaDor = HelperFunctions.GetSelectedPridaDor(_doc, "No views with selected camera(s) found!");

            if (allPridaDor != null && allPridaDor.Count > 0)
            {
                // Set when at least one camera lacks collision-domain support; it decides whether
                // the summary box is shown after commit.
                bool unsupportedFound = false;

                // One transaction covers every camera, so any return from inside this block
                // disposes t without Commit and Revit rolls back the changes made for earlier
                // cameras.
                using (Transaction t = new Transaction(doc))
                {
                    t.SetName("Collision Domain");
                    t.Start();

                    //Retrieve or create schema for camera field of views
                    var schemaGuid = new Guid(HelperFunctions.cameraViewGUID);

                    // The schema is passed to CreateOrModifyView, which hands it to the view-name
                    // validation.
                    Schema schema = HelperFunctions.GetOrCreateSchema(schemaGuid, doc);

                    if (schema is null)
                    {
                        return Result.Succeeded;
                    }

                    // Pridador to be processed
                    foreach (Element camera in allPridaDor)
                    {
                        // Receives, by ref, the integer read from the last ID parameter found on
                        // this camera, before any reset.
                        int existingID = 0;

                        // Get the set id parameters, if they are not set yet.
                        SetIdParameters(doc, camera, ref existingID);

                        // Camera model and part name
                        AxisCamera axisCamera = new AxisCamera(camera);

                        // Get the Collision Domain
                        if (!axisCamera.CollisionDomainSupport)
                        {
                            // The family name is added only once, so two unsupported cameras of
                            // the same family produce a single bullet in the summary.
                            unsupportedFound = true;
                            if (!_invalidFamilyNames.Contains(axisCamera.FamilySymbol.FamilyName))
                            {
                                _invalidFamilyNames.Add(axisCamera.FamilySymbol.FamilyName);
                            }
                            // Unsupported cameras are skipped before the validity check, so they
                            // never trigger a missing-parameter message.
                            continue;
                        }


                        // An invalid camera is always skipped. The list of missing parameters, one
                        // per line, is shown only when parameter validation is what failed.
                        if (!axisCamera.Valid)
                        {
                            if (!axisCamera.ParametersValidated)
                            {
                                XtraMessageBox.Show(string.Join(Environment.NewLine, axisCamera.MissingParameters), $"AxisCamera Collision Domain {axisCamera.ModelName}-{axisCamera.PartName} Missing Parameter(s)");
                            }
                            continue;
                        }

                        // Go next camera if no field of view data is retrieved for the camera
                        if (axisCamera.FOV.Count == 0)
                        {
                            // Without FOV data nothing is deleted or drawn for this camera.
                            continue;
                        }

                        // First delete the collision detection views which are present in the FOV list
                        axisCamera.DeleteCollisionDetection();

                        // 1-based counter used in the view name; for example, a camera with three
                        // FOVs gets views built with indices 1, 2 and 3.
                        int fovIndex = 1;

                        foreach (FieldOfView fov in axisCamera.FOV)
                        {

                            // A missing camera-name parameter leaves an empty string here, and the
                            // view name is built from that.
                            string cameraName = string.Empty;
                            var camNameParam = fov.FamilyInstance.GetCameraNameParameter();
                            if (camNameParam != null)
                            {
                                cameraName = camNameParam.AsString();
                            }

                            // The FOV id goes both into the view name and into the name validation
                            // inside CreateOrModifyView; a missing parameter gives an empty
                            // string.
                            string valid_id_fov = string.Empty;
                            var validFovIdParam = fov.FamilyInstance.GetIDFOVParameter();
                            if (validFovIdParam != null)
                            {
                                valid_id_fov = validFovIdParam.AsString();
                            }

                            string viewName = HelperFunctions.GetViewName(axisCamera, fovIndex, cameraName, valid_id_fov);

                            //Create new or get existing view with the view name
                            var res = CreateOrModifyView(axisCamera, viewName, doc, fov, t, currentView, schema, valid_id_fov);

                            if (res == Result.Failed)
                            {
                                // A failure on any FOV stops the whole command, and the pending
                                // transaction is rolled back when the using block disposes it.
                                return Result.Failed;
                            }

                            fovIndex++;
                        }

                    }

                    // These are the hideable elementid's
                    View viewthis = commandData.Application.ActiveUIDocument.ActiveView;
                    //Hide PridaDor and all fov's
                    List<ElementId> ids = HelperFunctions.CollectFOVids(_doc, viewthis, allPridaDor);

                    // Only ids that the helper reports as hideable in the active view are hidden.
                    // Because this runs before t.Commit, the hiding is committed with the rest of
                    // the work.
                    var hide = HelperFunctions.GetCanHideElementIds(viewthis, ids);

                    if (hide.Count > 0)
                    {
                        using (Transaction temporaryTransaction = new Transaction(_doc.Document, "Hide cameras and fov"))
                        {
                            viewthis.HideElements(hide);
                        }
                    }

                    // Regenerates the model so the views and shapes created above are up to date
                    // before commit.
                    doc.Regenerate();

                    t.Commit();
                }

                //These should display as result
                if (unsupportedFound)
                {
                    var messageBoxArgs = new XtraMessageBoxArgs();
                    // With HTML text turned off, family names containing markup-like characters
                    // are shown literally.
                    messageBoxArgs.AllowHtmlText = DefaultBoolean.False;
                    messageBoxArgs.Caption = "Executed!";
                    var sb = new StringBuilder("These camera families don't support collision domains:");
                    sb.AppendLine();

                    foreach (string _invalidFamilyName in _invalidFamilyNames)
                    {
                        // Each family gets its own line, prefixed with a bullet character.
                        sb.AppendLine("\u2022 " + _invalidFamilyName);
                    }

                    messageBoxArgs.Text = sb.ToString();

                    // Switches only the typeface to Arial and keeps the box's default size and
                    // style.
                    messageBoxArgs.Appearance.Font = new Font("Arial", messageBoxArgs.Appearance.Font.Size, messageBoxArgs.Appearance.Font.Style);

                    XtraMessageBox.Show(messageBoxArgs);
                }
            }

            // Also reached when no cameras were selected.
            return Result.Succeeded;
        }

        /// <summary>
        /// Sets the idParameters for AxisCamera if they are not set.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="element"></param>
        /// <param name="existingID"></param>
        /// <returns></returns>
        static List<Parameter> SetIdParameters(Document doc, Element element, ref int existingID)
        {
            // Looks up five ID parameters by name. For each one found whose integer value is 0 and
            // that is writable, it sets the value to 1 in a SubTransaction and regenerates. Every
            // parameter found is returned, whether it was changed or not. The SubTransaction needs
            // an open transaction, which Execute provides by calling this after t.Start().
            // Example: if R_ID reads 0, it is set to 1, while existingID keeps the 0 that was
            // read.
            List<Parameter> idParameters = new();
            string[] names = { Defines.R_ID, Defines.V_ID, Defines.F_ID, Defines.S_ID, Defines.RS_ID };

            foreach (string name in names)
            {
                Parameter param = element.LookupParameter(name);

                if (param is not null)
                {
                    existingID = param.AsInteger();

                    if (existingID == 0)
                    {
                        using (SubTransaction t = new(doc))
                        {
                            t.Start();

                            // A read-only parameter with value 0 stays 0 but is still added to the
                            // returned list.
                            if (!param.IsReadOnly)
                            {
                                param.Set(1);
                            }
                            t.Commit();

                            doc.Regenerate();
                        }
                    }
                    idParameters.Add(param);
                }
            }
            return idParameters;
        }


        /// <summary>
        /// Creates new view or modifies existing one
        /// </summary>
        /// <param name="axisCamera">AxisCamera with MaxAngle and Owner host</param>
        /// <param name="viewName">Generated view name</param>
        /// <param name="document">Current document</param>
        /// <param name="fov">FOV of AxisCamera</param>
        /// <param name="transaction">Running transaction</param>
        /// <param name="currentView">Plan view in which the generated shape is hidden</param>
        /// <param name="schema">Schema of the camera field of views</param>
        /// <param name="valid_id_fov">FOV id of the camera</param>
        /// <returns></returns>
        private Result CreateOrModifyView(AxisCamera axisCamera, string viewName, Document document, FieldOfView fov, Transaction transaction, View currentView, Schema schema, string valid_id_fov)
        {
            // Resolves the final view name and reuses the existing 3D view with that name. If
            // there is none, it creates a temporary perspective view that serves only as a drawing
            // target and is deleted afterwards. Before drawing, it prepares the view: it unpins
            // and unlocks it, unhides the FOV elements and makes the camera workset visible. It
            // then draws the FOV shape and, for reused views, restores the hiding, pin and lock
            // state. It returns Failed only when name validation throws.
            View3D view = null;

            // Validate the view name firstly
            try
            {
                // The validated name can differ from the generated one, and the rest of the method
                // uses the returned value.
                viewName = HelperFunctions.ValidateViewName(document, transaction, viewName, axisCamera, schema, valid_id_fov);
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ex.Message ?? string.Empty);
                XtraMessageBox.Show(string.Format("Error occurred: {0} {1} {2} {3}", ex.Message, Environment.NewLine, ex.GetType(), ex.StackTrace), "Error", System.Windows.Forms.MessageBoxButtons.OK);
                // Execute treats Failed as a reason to abort every remaining camera.
                return Result.Failed;
            }

            // Find the specific named view and use it
            FilteredElementCollector viewCollector = new FilteredElementCollector(document);
            // Lazily evaluated; First() below throws if the document has no 3D view family type.
            var viewFamilyTypes = viewCollector.OfClass(typeof(ViewFamilyType))
                .Select(u => new { Element = u, ViewFamilyType = (u as ViewFamilyType) })
                .Where(t => t.ViewFamilyType.ViewFamily == ViewFamily.ThreeDimensional)
                   .Select(__ => __.ViewFamilyType);

            FilteredElementCollector threeDViewsCollector = new FilteredElementCollector(document);

            var threeDViews = threeDViewsCollector.WhereElementIsNotElementType()
                .WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_Views))
                .ToElements().ToList();

            // Matches by name across all view elements. If a non-3D view holds that name, the cast
            // gives null and a temporary view is created instead.
            var maybeView = threeDViews.Where(x => x.Name == viewName).FirstOrDefault();

            view = maybeView as View3D;
            // Marks a view created here, so it is deleted after drawing instead of being kept.
            var needToDispose = false;

            // View with given name does not exist yet
            if (view == null)
            {
                view = View3D.CreatePerspective(document, viewFamilyTypes.First().Id);
                needToDispose = true;
            }

            //Hide cameras
            List<ElementId> ids = HelperFunctions.CollectFOVids(_doc, view);

            // The original pinned and locked states are saved so they can be restored for a reused
            // view after its name and orientation are changed.
            var pinned = false;
            var isLocked = false;

            if (view != null)
            {
                pinned = view.Pinned;

                if (view.Pinned)
                {
                    view.Pinned = false;
                }

                isLocked = view.IsLocked;
                if (view.IsLocked)
                {
                    view.Unlock();
                }

                // Any exception from setting the discipline is swallowed, so a discipline that
                // cannot be set does not stop the drawing.
                try
                {
                    view.Discipline = ViewDiscipline.Structural | ViewDiscipline.Coordination | ViewDiscipline.Electrical | ViewDiscipline.Architectural | ViewDiscipline.Mechanical | ViewDiscipline.Plumbing;
                }
                catch
                {

                }


                HelperFunctions.ShowViewVisibilitySubCategories(view);

                // Only the ids currently hidden in this view are unhidden.
                var unhide = HelperFunctions.GetHiddenElementIds(view, ids);

                if (unhide.Count > 0)
                {
                    view.UnhideElements(unhide);
                }

                // Makes the camera's workset visible in this view if it is not already.
                var worksetVisibility = view.GetWorksetVisibility(axisCamera.FamilyInstance.WorksetId);

                if (worksetVisibility != WorksetVisibility.Visible)
                {
                    //show workset
                    view.SetWorksetVisibility(axisCamera.FamilyInstance.WorksetId, WorksetVisibility.Visible);
                }

                view.Name = viewName;

                // Set the view orientation
                view.SetOrientation(fov.ViewOrientation3D);

                // Get the shape of tip
                double horisontalAngle = 0;

                DirectShape tip = null;

                if (fov.FOVHorisontalAngle != 0)
                {
                    horisontalAngle = fov.FOVHorisontalAngle * 2;
                }
                else
                {
                    horisontalAngle = fov.Owner.MaxAngle;
                }

                // Only the version-2 helper returns a tip shape through out. The version-1 branch
                // leaves tip null, so the plan-view hiding below is skipped.
                if (fov.FOVVersion > 1)
                {
                    HelperFunctions.CreateCameraRegionsFOVv2(fov, axisCamera, document, currentView, view, out tip);
                }
                else
                {
                    HelperFunctions.DrawTest(fov, axisCamera, document, currentView, view, fov.Eye, fov.Forward, horisontalAngle, fov.DistanceToObject, 0.25, 0.0001);
                }

                //If view is created, there is no need to delete anything. Otherwise, apply possible changes to existing view
                if (needToDispose)
                {
                    // The temporary view is deleted. A newly created view is therefore not kept,
                    // and the cleanup in the else branch applies only to reused views.
                    document.Delete(view.Id);

                }
                else
                {
                    // Only if view does not have template, category hiding is possible
                    if (!view.HasViewTemplate())
                    {
                        HelperFunctions.HideViewVisibilitySubCategories(view);
                    }

                    var hide = HelperFunctions.GetCanHideElementIds(view, ids);
                    if (hide.Count > 0)
                    {
                        view.HideElements(hide);
                    }


                    // Restores the saved pin state, and re-locks the view with its new orientation
                    // if it was locked before.
                    view.Pinned = pinned;
                    if (isLocked)
                    {
                        view.SaveOrientationAndLock();
                    }
                }

                // Hides the drawn tip in the plan view passed in as currentView.
                if (tip?.Id != null)
                {
                    var tips = new List<ElementId>();
                    tips.Add(tip.Id);
                    currentView.HideElements(tips);
                }
            }
            // Succeeded is returned whether the view was reused or was temporary.
            return Result.Succeeded;
        }

        /// <summary>
        /// Returns the visibility of the given workset in the view.
        /// </summary>
        public WorksetVisibility GetWorkset(View view, WorksetId worksetId)
        {
            WorksetVisibility worksetVisibility = view.GetWorksetVisibility(worksetId);

            return worksetVisibility;
        }

        /// <summary>
        /// Hides the workset in the given view, then also turns it off in the document's default
        /// workset visibility settings, which apply to views created later.
        /// </summary>
        public void HideWorkset(Document doc, View view, WorksetId worksetId)
        {
            WorksetVisibility worksetVisibility = view.GetWorksetVisibility(worksetId);

            if (worksetVisibility != WorksetVisibility.Hidden)
            {
                //hide workset
                view.SetWorksetVisibility(worksetId, WorksetVisibility.Hidden);
            }

            WorksetDefaultVisibilitySettings worksetDefaultVisibilitySettings
                = WorksetDefaultVisibilitySettings.GetWorksetDefaultVisibilitySettings(doc);
            if (worksetDefaultVisibilitySettings.IsWorksetVisible(worksetId))
                worksetDefaultVisibilitySettings.SetWorksetVisibility(worksetId, false);
        }
    }
}
