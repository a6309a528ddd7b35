using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using RevitUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Document = Autodesk.Revit.DB.Document;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Builds collision domain views and regions for the selected cameras, in plan or 3D, inside
    /// one transaction per run.
    /// </summary>
    public class AxisCollisionDomain
    {
        public UIDocument _doc = null;
        /// <summary>
        /// Collision Domain
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData,
            string message,
            Autodesk.Revit.DB.ElementSet elements,
            bool run3d)
        {
            List<string> missingDomainSupport = new List<string>();

            // Set default skin
            HelperFunctions.SetDefaultAxisSkin(false, null);
            _doc = commandData.Application.ActiveUIDocument;
            Document doc = commandData.Application.ActiveUIDocument.Document;

            View planView = doc.ActiveView;
            ViewPlan actViewPlan = planView as ViewPlan;
            View3D actView3D = planView as View3D;

            // The 3D run needs a View3D as active view and the plan run needs a ViewPlan.
            // Otherwise nothing is changed and Failed is returned.
            if (run3d && (actView3D == null || actView3D.ViewType != ViewType.ThreeD))
            {
                XtraMessageBox.Show(
                    "Active view isn't a 3d view.\nMake sure the active view is a 3d view.");
                return Autodesk.Revit.UI.Result.Failed;
            }

            if (!run3d && actViewPlan == null)
            {
                XtraMessageBox.Show(
                    "Active view isn't a planview.\nMake sure the active view is a planview.");
                return Autodesk.Revit.UI.Result.Failed;
            }

            ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // Start the logging
            if (run3d)
            {
                _log.Info(Globals.RUN_COLLISIONDOMAIN3D);
                Telemetry.TrackEvent(Globals.RUN_COLLISIONDOMAIN3D, string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, ".", MethodBase.GetCurrentMethod()?.Name), null, null);
            }
            else
            {
                _log.Info(Globals.RUN_COLLISIONDOMAIN);
                Telemetry.TrackEvent(Globals.RUN_COLLISIONDOMAIN, string.Concat(MethodBase.GetCurrentMethod()?.DeclaringType?.FullName, ".", MethodBase.GetCurrentMethod()?.Name), null, null);
            }

            // Get List of elements with Axis Detection Domain
            List<Autodesk.Revit.DB.Element> selectedCameras = new List<Autodesk.Revit.DB.Element>();

            //First do selected FamilyInstances
            selectedCameras = HelperFunctions.GetSelectedPridaDor(_doc, Globals.COLLISION_PROMPT);

            bool warning = false;

            // A null or empty selection ends the command as Succeeded without opening a
            // transaction.
            if ((selectedCameras != null) && (selectedCameras.Count > 0))
            {
                Transaction subTran = new Transaction(doc);
                // Make sure we can create the view

                try
                {
                    subTran.SetName(Globals.CAMERA_COLLISION_TRANSACTION);
                    subTran.Start();

                    //Get a Schema if it exist already for the GUID
                    Guid guid = new Guid(HelperFunctions.cameraViewGUID);
                    Schema actschema = HelperFunctions.GetOrCreateSchema(guid, doc);
                    if (actschema == null)
                    {
                        // should never hit this. This means transaction failed and schema couldn't be created.
                        return Autodesk.Revit.UI.Result.Succeeded;
                    }

                    // Unsupported families are listed once by family name. Invalid cameras and
                    // cameras without FOVs are skipped without stopping the loop.
                    foreach (Autodesk.Revit.DB.Element cameraElement in selectedCameras)
                    {
                        int paramValue = 0;

                        // Runs inside the transaction started above, which the sub-transactions in
                        // CheckWorkSetNum need. It can write to the camera even if the camera is
                        // later skipped.
                        List<Parameter> parameters = CheckWorkSetNum(doc, cameraElement, ref paramValue);

                        AxisCamera actcamera = new AxisCamera(cameraElement);

                        if (!actcamera.CollisionDomainSupport)
                        {
                            // Collision Domain not supported add to list of missing
                            warning = true;
                            // Several cameras of the same family add only one line to the warning.
                            if (!missingDomainSupport.Contains(actcamera.FamilySymbol.FamilyName))
                            {
                                missingDomainSupport.Add(actcamera.FamilySymbol.FamilyName);
                            }
                            continue;
                        }

                        if (!actcamera.Valid)
                        {
                            if (!actcamera.ParametersValidated)
                            {
                                XtraMessageBox.Show(
                                    string.Join(Environment.NewLine, actcamera.MissingParameters),
                                    $"Missing Parameters {actcamera.ModelName} {actcamera.PartName}");

                                continue;
                            }

                            continue;
                        }

                        // Do not have FOV skip
                        if (actcamera.FOV.Count == 0) continue;

                        // Delete any views just regarding this camera
                        actcamera.DeleteCollisionDetection(run3d, planView);

                        // The counter is 1-based per camera and goes up once per FOV, so the
                        // second FOV of a camera gets 2 in its view name.
                        int fovNumber = 1;
                        foreach (FieldOfView fov in actcamera.FOV)
                        {
                            string modelName = string.Empty;
                            Parameter cameraNameParameter = fov.FamilyInstance.GetCameraNameParameter();
                            if (cameraNameParameter != null)
                            {
                                modelName = cameraNameParameter.AsString();
                            }

                            string FOVID = string.Empty;
                            Parameter fovidParameter = fov.FamilyInstance.GetIDFOVParameter();
                            if (fovidParameter != null)
                            {
                                FOVID = fovidParameter.AsString();
                            }

                            string viewName = HelperFunctions.GetViewName(actcamera, fovNumber, modelName, FOVID);
                            Autodesk.Revit.UI.Result result = CreateViewForFOV(actcamera, viewName, doc, fov, subTran, planView, actschema, FOVID, run3d);

                            // Returning here skips Commit, so disposing the started transaction in
                            // the finally block rolls back every view and shape made so far in
                            // this run, not only the failing one.
                            if (result == Autodesk.Revit.UI.Result.Cancelled)
                            {
                                return Autodesk.Revit.UI.Result.Cancelled;
                            }

                            fovNumber++;
                        }
                    }

                    // Hide any Camera FOVs
                    View activeView = commandData.Application.ActiveUIDocument.ActiveView;

                    List<ElementId> fovIds = HelperFunctions.CollectFOVids(_doc, activeView, selectedCameras);

                    // Figure out which one need to be hidden
                    List<ElementId> hideableIds = HelperFunctions.GetCanHideElementIds(activeView, fovIds);
                    if (hideableIds.Count > 0)
                    {
                        using (Transaction newTransaction = new Transaction(_doc.Document, Globals.HIDECAMERASFOV_TRANSACTION))
                        {
                            activeView.HideElements(hideableIds);
                        }
                    }

                    // Regenerate before Commit so the hidden elements and drawn regions are up to
                    // date in the committed state.
                    doc.Regenerate();
                    subTran.Commit();
                }
                finally
                {
                    subTran.Dispose();
                }

                // The warning is shown only after the transaction has been committed and disposed.
                if (warning)
                {
                    XtraMessageBoxArgs args = new XtraMessageBoxArgs
                    {
                        AllowHtmlText = DefaultBoolean.False,
                        Caption = "Section Collision failed"
                    };

                    StringBuilder warningText = new StringBuilder("Didn't create collision for the following families because of missing collision support on:");
                    warningText.AppendLine();
                    foreach (string familyName in missingDomainSupport)
                    {
                        warningText.AppendLine($"- {familyName}");
                    }

                    args.Text = warningText.ToString();

                    // A monospaced font keeps the "- family" lines aligned. Size and style are
                    // taken from the default.
                    args.Appearance.Font = FontHelper.CreateFont("Consolas",
                        args.Appearance.Font.Size,
                        args.Appearance.Font.Style);

                    XtraMessageBox.Show(args);
                }
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        // Check that it's not already a ParameterValue of 1 that could indicate problem
        static List<Autodesk.Revit.DB.Parameter> CheckWorkSetNum(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.Element camera, ref int paramValue)
        {
            Autodesk.Revit.DB.Parameter worksetParameter = null;
            List<Autodesk.Revit.DB.Parameter> parameters = null;

            // Store all Parameters to be checked
            parameters = new List<Autodesk.Revit.DB.Parameter>();
            string[] names = { "GGG-WorksetNumber",
                                   "WorksetNumber",
                                   "edist_Camera_X_Axis_X",
                                   "edist_Camera_X_Axis_Y",
                                   "edist_Camera_X_Axis_Z"};
            foreach (string name in names)
            {
                worksetParameter = camera.LookupParameter(name);
                if (worksetParameter != null)
                {
                    // paramValue keeps the value read before any Set, and it is overwritten for
                    // each name found. The last matching name in the array decides what the caller
                    // gets back.
                    paramValue = worksetParameter.AsInteger();
                    // A value of 0 is replaced with 1 when the parameter is writable. Read-only
                    // parameters keep 0 but are still added to the returned list.
                    if (paramValue == 0)
                    {
                        SubTransaction subTran = new SubTransaction(doc);

                        try
                        {
                            subTran.Start();
                            if (!worksetParameter.IsReadOnly)
                            {
                                // Parameter should not have the value 0 when this is detection area
                                worksetParameter.Set(1);
                            }
                            subTran.Commit();
                            doc.Regenerate();
                        }
                        finally
                        {
                            subTran.Dispose();
                        }
                    }

                    parameters.Add(worksetParameter);
                }
            }

            return parameters;
        }

        private Autodesk.Revit.UI.Result CreateViewForFOV(AxisCamera actcamera, 
            string viewName, 
            Document doc, 
            FieldOfView fov, 
            Transaction subTran, 
            View actViewPlan,
            Schema actschema,
            string fovid,
            bool run3d)
        {
            try
            {
                // Query if the name is already used and make new with number added
                viewName = HelperFunctions.ValidateViewName(doc, subTran, viewName, actcamera, actschema, fovid);
            }
            catch (Exception ex)
            {
                // Log any errors.
                ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                _log.Error(ex.Message ?? string.Empty);

                // Show the exception message.
                XtraMessageBox.Show(string.Format("Error\n{0}{1}{2}\n{3}",
                    ex.Message,
                    Environment.NewLine,
                    ex.GetType(),
                    ex.StackTrace),
                    "Error",
                    System.Windows.Forms.MessageBoxButtons.OK);
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            View3D actView3D = null;

            // Make sure to view is view 3d
            Autodesk.Revit.DB.FilteredElementCollector viewFamilyTypes = new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ViewFamilyType));

            var threeDViewFamilyTypes
                = from elem in viewFamilyTypes
                  let type = elem as ViewFamilyType
                  where type.ViewFamily == ViewFamily.ThreeDimensional
                  select type;

            List<BuiltInCategory> cats = new List<BuiltInCategory>();

            List<Element> viewElements = new FilteredElementCollector(doc)
              .WhereElementIsNotElementType()
              .WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_Views))
              .ToElements().ToList();

            // Views are matched by name only. If the name belongs to a view that isn't a View3D,
            // the cast yields null and a new perspective view is created instead.
            actView3D = viewElements.Where(q => q.Name == viewName).FirstOrDefault() as View3D;

            // Check that actView3D is not used for Schedule etc.
            bool newActview3d = false;

            if (actView3D == null)
            {
                // Create New
                actView3D = View3D.CreatePerspective(doc, threeDViewFamilyTypes.First().Id);
                newActview3d = true;
            }

            // fovIds is captured before any visibility change so that the hidden elements can be
            // re-hidden at the end for an existing view.
            List<ElementId> fovIds = HelperFunctions.CollectFOVids(_doc, actView3D, null);

            bool pinned = false;
            bool locked = false;

            if (actView3D != null)
            {
                // Check if the view is pinned then unpin. If the view is pinned we can't resize the crop region.
                pinned = actView3D.Pinned;
                // Pinned and locked states are remembered here and put back at the end, but only
                // for an existing view.
                if (pinned)
                {
                    actView3D.Pinned = false;
                }

                // Need to check the view if it's not locked. If the view is locked we can't resize the crop region.
                locked = actView3D.IsLocked;
                if (locked)
                {
                    actView3D.Unlock();
                }

                // Need to check that the view don't already have a temporary hide/isolate-state on before modifying
                // its crop region.
                if (actView3D.CanEnableTemporaryViewPropertiesMode())
                {
                    // Temporary view properties mode is entered only when the view allows it. For
                    // an existing view it is switched off again below.
                    actView3D.EnableTemporaryViewPropertiesMode(actView3D.Id);
                }

                try
                {
                    // Setting the discipline may throw on some views. The view is still processed
                    // without it.
                    actView3D.Discipline = ViewDiscipline.Coordination;
                }
                catch
                {
                    // this is ok
                }

                // Select the Collision Categories we need from Settings
                cats = PelteDex.RenraBex.Settings.GetCollisionCategoriesList2();

                // Generic models too: the fields of view, the camera subcategories and the
                // collision shapes belong to them.
                List<BuiltInCategory> genericModelCategories = new List<BuiltInCategory> { BuiltInCategory.OST_GenericModel };
                cats.AddRange(genericModelCategories);

                // Duplicates are removed so each category is visited once.
                cats = cats.Distinct().ToList();

                foreach (BuiltInCategory bic in cats)
                {
                    Autodesk.Revit.DB.ElementId categoryId = new Autodesk.Revit.DB.ElementId(bic);
                    // Categories without a valid id are skipped before any visibility call.
                    if (categoryId == ElementId.InvalidElementId)
                    {
                        continue;
                    }

                    // Only categories that are hidden and allowed to change are switched on.
                    // Others are left as they are.
                    if (actView3D.GetCategoryHidden(categoryId))
                    {
                        if (actView3D.CanCategoryBeHidden(categoryId))
                        {
                            actView3D.SetCategoryHidden(categoryId, false);
                        }
                    }
                }

                // Unhide all subcategories
                HelperFunctions.ShowViewVisibilitySubCategories(actView3D);

                List<ElementId> hiddenElIds = HelperFunctions.GetHiddenElementIds(actView3D, fovIds);
                if (hiddenElIds.Count > 0)
                {
                    actView3D.UnhideElements(hiddenElIds);
                }

                // Create Detection View Show correct workset for camera
                WorksetVisibility worksetVisibility = actView3D.GetWorksetVisibility(actcamera.FamilyInstance.WorksetId);
                if (worksetVisibility != WorksetVisibility.Visible)
                {
                    actView3D.SetWorksetVisibility(actcamera.FamilyInstance.WorksetId, WorksetVisibility.Visible);
                }

                // The name comes from ValidateViewName, so it has already been checked against
                // views of the same name.
                actView3D.Name = viewName;

                actView3D.SetOrientation(fov.ViewOrientation3D);

                double angle = 0;
                Autodesk.Revit.DB.DirectShape collisionShape = null;

                // We do use the max angle of the camera
                if (fov.FOVHorisontalAngle != 0)
                {
                    // A non-zero horizontal angle is doubled, so 30 gives 60. Zero falls back to
                    // the owner's MaxAngle unchanged.
                    angle = fov.FOVHorisontalAngle * 2;
                }
                else
                {
                    angle = fov.Owner.MaxAngle;
                }

                // Only the version 2 path can return a DirectShape. After DrawTest collisionShape stays
                // null, so the hiding block below is skipped.
                if (fov.FOVVersion > 1)
                {
                    HelperFunctions.CreateCameraRegionsFOVv2(fov, actcamera, doc, actViewPlan, actView3D, run3d, out collisionShape);
                }
                else
                {
                    HelperFunctions.DrawTest(fov, actcamera, doc, actViewPlan, actView3D,
                        fov.Eye,
                        fov.Forward,
                        angle, fov.DistanceToObject, 0.25, 0.0001);
                }

                if (newActview3d)
                {
                    // A view created here only hosts the drawing and is deleted again, so the run
                    // leaves no new view behind. Only an existing view with the same name is kept
                    // and restored.
                    doc.Delete(actView3D.Id);
                }
                else
                {
                    // check if a temporary view mode is on before removing
                    if (actView3D.CanEnableTemporaryViewPropertiesMode())
                    {
                        TemporaryViewModes temporaryViewModes = actView3D.TemporaryViewModes;
                        if (temporaryViewModes != null)
                        {
                            temporaryViewModes.DeactivateAllModes();
                        }
                    }

                    // If the view template is not used for turning Visbility of subcategories off, then return them on
                    if (!actView3D.HasViewTemplate())
                    {
                        // Subcategories are hidden again only when no view template controls them.
                        HelperFunctions.HideViewVisibilitySubCategories(actView3D);
                    }

                    // Cleaning up other elements if they where not part of the original view.
                    // done in this fashion because visible and hidden are not added together
                    // before this
                    List<ElementId> canHideElementIds = HelperFunctions.GetCanHideElementIds(actView3D, fovIds);
                    if (canHideElementIds.Count > 0)
                    {
                        actView3D.HideElements(canHideElementIds);
                    }

                    actView3D.Pinned = pinned;
                    // A view that was locked before is locked again with its current orientation.
                    if (locked)
                    {
                        actView3D.SaveOrientationAndLock();
                    }
                }

                // Collect Selection of Views
                List<System.Type> allowedTypes = new List<System.Type>();
                allowedTypes.Add(typeof(View3D));
                allowedTypes.Add(typeof(ViewPlan));
                allowedTypes.Add(typeof(ViewSection));
                ElementMulticlassFilter classFilter = new ElementMulticlassFilter(allowedTypes);
                // View templates are left out, so the shape is hidden only in real 3D, plan and
                // section views.
                var allViews = new FilteredElementCollector(doc).WherePasses(classFilter).Cast<View>().Where(v => !v.IsTemplate);

                // collisionShape is null when no shape was produced, and then no view is changed.
                if (collisionShape?.Id != null)
                {
                    // Make the collision shape invisible in existing views
                    List<ElementId> tohide = new List<ElementId>();
                    tohide.Add(collisionShape.Id);
                    foreach (View v in allViews)
                    {
                        v.HideElements(tohide);
                    }

                    // Hide in active planview
                    var activeViewPlanCollision = actViewPlan as ViewPlan;
                    // If the active view is a plan, the shape is hidden in it. Otherwise it is
                    // explicitly unhidden in the active view.
                    if (activeViewPlanCollision != null)
                    {
                        actViewPlan.HideElements(tohide);
                    }
                    else
                    {
                        actViewPlan.UnhideElements(tohide);
                    }
                }
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        public WorksetVisibility GetWorkset(Autodesk.Revit.DB.View view, WorksetId worksetId)
        {
            return view.GetWorksetVisibility(worksetId);
        }

        /// <summary>
        /// Hides the workset in this view and also in the document default, so new views don't show
        /// it either. Each setting is written only when it differs.
        /// </summary>
        public void HideWorkset(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View view, WorksetId worksetId)
        {
            WorksetVisibility currentViewWorksetVisibility = view.GetWorksetVisibility(worksetId);

            if (currentViewWorksetVisibility != WorksetVisibility.Hidden)
            {
                view.SetWorksetVisibility(worksetId, WorksetVisibility.Hidden);
            }

            WorksetDefaultVisibilitySettings defaultVisibilitySettings = WorksetDefaultVisibilitySettings.GetWorksetDefaultVisibilitySettings(doc);
            if (defaultVisibilitySettings.IsWorksetVisible(worksetId))
            {
                defaultVisibilitySettings.SetWorksetVisibility(worksetId, false);
            }
        }
    }

    /// <summary>
    /// Entry point for the 3D collision domain command.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class AxisCollisionDomain3dCommand : ExternalCommand
    {
        /// <summary>
        /// Runs the shared command in 3D mode. The result is discarded.
        /// </summary>
        public override void Execute()
        {
            AxisCollisionDomain c = new AxisCollisionDomain();

            c.Execute(ExternalCommandData,
                                                                     ErrorMessage,
                                                                     ElementSet,
                                                                     true);
        }
    }

#if false // the same AxisCollisionDomainCommand as in AxisCollisionDomainCommand.cs
    /// <summary>
    /// Entry point for the plan collision domain command.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class AxisCollisionDomainCommand : ExternalCommand
    {
        /// <summary>
        /// Runs the shared command in plan mode. The result is discarded.
        /// </summary>
        public override void Execute()
        {
            AxisCollisionDomain c = new AxisCollisionDomain();

            c.Execute(ExternalCommandData,
                                                                     ErrorMessage,
                                                                     ElementSet,
                                                                     false);
        }
    }
#endif
}
