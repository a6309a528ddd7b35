/*
 * Draws field-of-view collision domains for cameras the user selects while a level-based plan view
 * is active. Execute checks the active view and gets the selection. Inside one transaction it
 * opens or creates an extensible-storage schema, then sorts each camera into three groups:
 * unsupported, invalid, or drawable. Each field of view of a drawable camera goes through
 * CreateCollisionDomain, which finds or creates a perspective 3D view for it and draws the regions
 * there. After the loop, hideable elements are hidden in the plan view, the document regenerates
 * and the transaction commits. Names of unsupported families are reported together at the end.
 */
#region Uusing directives

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

#endregion

namespace PelteDex.PridaDor.Functions
{
    // you must include an external command attribute
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCollisionDomainCommand : IExternalCommand
    {
        /// <summary>
        /// Active UI document set by Execute. CreateCollisionDomain reads it when it collects
        /// field-of-view ids, so it must be assigned before that call.
        /// </summary>
        public UIDocument _doc;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Unsupported family names are gathered across all selected cameras so one message can
            // list each name once, after the transaction is closed.
            bool unsupportedFound = false;
            List<string> unsupportedFamilies = new List<string>();

            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            View acitveView = doc.ActiveView;
            ViewPlan plan = acitveView as ViewPlan;

            // Only plan views pass: any other view gives a null cast, and ceiling plans are
            // rejected explicitly. In both cases the command cancels before logging or changing
            // the document.
            if (plan == null || plan.ViewType == ViewType.CeilingPlan)
            {
                XtraMessageBox.Show("Not a valid plan view derived from level view.");
                return Result.Cancelled;
            }

            ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _log.Info("Viewing Camera FOVs (Field of View)");
            TelemetryReporter.TrackEvent("Viewing Camera FOVs (Field of View)", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ": " + MethodBase.GetCurrentMethod()?.Name, null, null);


            List<Element> selectedCameras = new List<Element>();
            // A null or empty selection skips all the work, and the command still returns
            // Succeeded.
            selectedCameras = HelperFunctions.GetSelectedPridaDor(_doc, "SELECT CAMERAS");

            if (selectedCameras != null && selectedCameras.Count > 0)
            {
                using (Transaction tx = new Transaction(doc))
                {
                    tx.SetName("Camera FOV");
                    tx.Start();
                    // The schema is fetched or created inside the open transaction. If it comes
                    // back null, nothing is drawn and the transaction is disposed without a
                    // commit, which rolls it back.
                    var cameraSchema = HelperFunctions.GetOrCreateSchema(new Guid(HelperFunctions.cameraViewGUID), doc);
                    if (cameraSchema != null)
                    {
                        foreach (Element cameraElement in selectedCameras)
                        {
                            int lastParameterValue = 0;
                            // Zero-valued geometry parameters on the element are raised to 1
                            // before the AxisCamera wrapper below is built from it.
                            List<Parameter> verifiedParameters = VerifyParameters(doc, cameraElement, ref lastParameterValue);
                            AxisCamera _axisCamera = new AxisCamera(cameraElement);
                            // Each camera takes one of three outcomes. A family without collision
                            // domain support is only recorded by name. An invalid camera shows its
                            // missing parameters, but only when parameter validation failed.
                            // Otherwise each field of view is drawn, as long as the camera has
                            // any.
                            if (!_axisCamera.CollisionDomainSupport)
                            {
                                unsupportedFound = true;
                                if (!unsupportedFamilies.Contains(_axisCamera.FamilySymbol.FamilyName))
                                {
                                    unsupportedFamilies.Add(_axisCamera.FamilySymbol.FamilyName);
                                }
                            }
                            else if (!_axisCamera.Valid)
                            {
                                if (!_axisCamera.ParametersValidated)
                                {
                                    XtraMessageBox.Show(string.Join(Environment.NewLine, _axisCamera.MissingParameters), string.Format(ResourceStrings.GetString(271249445), _axisCamera.ModelName, _axisCamera.PartName));
                                }
                            }
                            else if (_axisCamera.FOV.Count != 0)
                            {
                                // The camera's earlier collision detection is deleted before its
                                // fields of view are drawn again.
                                _axisCamera.DeleteCollisionDetection(false, acitveView);
                                // The index starts at 1 and counts only this camera's fields of
                                // view, and it feeds the view name. For example, a camera with
                                // three fields of view gets names built with 1, 2 and 3.
                                int index = 1;
                                foreach (FieldOfView _fov in _axisCamera.FOV)
                                {
                                    // A missing camera-name or ID parameter leaves an empty
                                    // string, which is still passed on to the view name and to
                                    // CreateCollisionDomain.
                                    string cameraName = string.Empty;
                                    Parameter nameParameter = _fov.FamilyInstance.GetCameraNameParameter();
                                    if (nameParameter != null)
                                    {
                                        cameraName = nameParameter.AsString();
                                    }
                                    string idFov = string.Empty;
                                    Parameter idFovParameter = _fov.FamilyInstance.GetIDFOVParameter();
                                    if (idFovParameter != null)
                                    {
                                        idFov = idFovParameter.AsString();
                                    }
                                    string viewName = HelperFunctions.GetViewName(_axisCamera, index, cameraName, idFov);
                                    // A failure returns at once. The outer transaction is then
                                    // disposed without a commit, so every change from this run is
                                    // rolled back, including work already done for other cameras.
                                    if (CreateCollisionDomain(_axisCamera, viewName, doc, _fov, tx, acitveView, cameraSchema, idFov) == Result.Failed)
                                    {
                                        return Result.Failed;
                                    }
                                    index++;
                                }
                            }
                        }

                        // After all cameras are handled, the field-of-view ids of the selected
                        // cameras are collected in the active UI view, and the other elements that
                        // can be hidden there are hidden.
                        View activeUiView = commandData.Application.ActiveUIDocument.ActiveView;
                        List<ElementId> fovIds = HelperFunctions.CollectFOVids(_doc, activeUiView, selectedCameras);
                        List<ElementId> hideAdditional = HelperFunctions.GetCanHideElementIds(activeUiView, fovIds);
                        if (hideAdditional.Count > 0)
                        {
                            using (Transaction tx2 = new Transaction(_doc.Document, "Hide Camera, Monitor, Intercom"))
                            {
                                activeUiView.HideElements(hideAdditional);
                            }
                        }

                        // Regeneration happens inside the transaction, so the drawn geometry and
                        // visibility changes are applied before the commit.
                        doc.Regenerate();
                        tx.Commit();
                    }
                }

                if (unsupportedFound)
                {
                    // The message box allows HTML text and lists each distinct unsupported family
                    // on its own line, under a heading read from resources.
                    XtraMessageBoxArgs args = new XtraMessageBoxArgs();
                    args.AllowHtmlText = DefaultBoolean.True;
                    args.Caption = ResourceStrings.GetString(271249774);
                    StringBuilder text = new StringBuilder(ResourceStrings.GetString(271249742));
                    text.AppendLine();
                    foreach (string familyName in unsupportedFamilies)
                    {
                        text.AppendLine(ResourceStrings.GetString(271253125) + familyName);
                    }
                    args.Text = text.ToString();
                    // Keeps the default font size and style and swaps only the font family for one
                    // read from resources.
                    args.Appearance.Font = new Font(ResourceStrings.GetString(271246743), args.Appearance.Font.Size, args.Appearance.Font.Style);
                    XtraMessageBox.Show(args);
                }
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// Verify the parameters in the collision domain. Trap and fix parameters that are 0.
        /// </summary>
        static private List<Parameter> VerifyParameters(Document document, Element element, ref int parameterValue)
        {
            // Only parameters that exist on the element are returned. A name the element lacks is
            // skipped silently.
            List<Parameter> _valid = new List<Parameter>();

            List<string> _parameters = new List<string>
            {
                "Object Distance",
                "Wedge Angle",
                "Axial Angle",
                "Horizontal Angle",
                "Vertical Angle"
            };

            foreach (var parameterName in _parameters)
            {
                var parameter = element.LookupParameter(parameterName);
                if (parameter != null)
                {
                    // The ref value ends up holding the integer read from the last found
                    // parameter, taken before any fix, so a zero that was fixed still reports 0.
                    parameterValue = parameter.AsInteger();
                    if (parameterValue == 0)
                    {
                        // Each zero gets its own sub-transaction, which needs the caller's
                        // transaction to be started already. A read-only parameter stays at 0 but
                        // is still added to the list.
                        using (SubTransaction _tx = new SubTransaction(document))
                        {
                            _tx.Start();
                            if (!parameter.IsReadOnly)
                            {
                                parameter.Set(1);
                            }
                            _tx.Commit();
                        }
                        // Regenerates after each fix so that later reads see the updated element.
                        document.Regenerate();
                    }
                    _valid.Add(parameter);
                }
            }

            return _valid;
        }


        /// <summary>
        /// Creates the Camera Collision Domain
        /// </summary>
        private Result CreateCollisionDomain(AxisCamera axisCamera, string viewName, Document document, FieldOfView fov, Transaction tx, View view, Autodesk.Revit.DB.ExtensibleStorage.Schema schema, string idFov)
        {
            // View-name validation may throw. The error is logged and shown with its stack trace,
            // then turned into Failed, which makes Execute abort the whole run.
            try
            {
                viewName = HelperFunctions.ValidateViewName(document, tx, viewName, axisCamera, schema, idFov);
            }
            catch (Exception ex)
            {
                ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                _log.Error($"{ex.Message}");
                XtraMessageBox.Show(string.Format("Error : {0}{1}{1}Exception : {2}{1}{3}", ex.Message, Environment.NewLine, ex.GetType(), ex.StackTrace), "Error", MessageBoxButtons.OK);
                return Result.Failed;
            }
            View3D _v3d = null;
            // All 3D view family types. Only the first is used, and only when a new perspective
            // view must be created; First throws if the document has no such type.
            var _views = new FilteredElementCollector(document).OfClass(typeof(ViewFamilyType)).Select(v => new { element = v, viewFamType = v as ViewFamilyType }).Where(vft => vft.viewFamType.ViewFamily == ViewFamily.ThreeDimensional)
                .Select(vft => vft.viewFamType);

            ElementCategoryFilter _catFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
            // Looks up a view by exact name among all view elements. If the first match is not a
            // View3D, the cast gives null and a new perspective view is created.
            _v3d = new FilteredElementCollector(document).WhereElementIsNotElementType().WherePasses(_catFilter).ToElements()
                .ToList().Where(x => x.Name == viewName).FirstOrDefault() as View3D;
            // Marks a temporary view: a view created here is deleted once drawing is done, so only
            // a view that already carried the name is kept.
            bool _createdView = false;
            if (_v3d == null)
            {
                _v3d = View3D.CreatePerspective(document, _views.First().Id);
                _createdView = true;
            }

            // Passing null instead of a camera list collects field-of-view ids in the 3D view
            // without filtering by camera.
            List<ElementId> _FOVids = HelperFunctions.CollectFOVids(_doc, _v3d, null);


            // Pin and lock states are saved so the view can be changed for drawing and then
            // restored afterwards.
            bool _pinned = false;
            bool _locked = false;
            if (_v3d != null)
            {
                _pinned = _v3d.Pinned;
                if (_v3d.Pinned) _v3d.Pinned = false;
                _locked = _v3d.IsLocked;
                if (_v3d.IsLocked) _v3d.Unlock();
                _v3d.Discipline = ViewDiscipline.Coordination;

                // Before drawing, subcategories are shown, hidden field-of-view elements are
                // unhidden, and the camera's workset is made visible in the 3D view.
                HelperFunctions.ShowViewVisibilitySubCategories(_v3d);
                List<ElementId> hiddenVis = HelperFunctions.GetHiddenElementIds(_v3d, _FOVids);
                if (hiddenVis.Count > 0)
                {
                    _v3d.UnhideElements(hiddenVis);
                }

                if (_v3d.GetWorksetVisibility(axisCamera.FamilyInstance.WorksetId) != WorksetVisibility.Visible)
                {
                    _v3d.SetWorksetVisibility(axisCamera.FamilyInstance.WorksetId, WorksetVisibility.Visible);
                }

                _v3d.Name = viewName;


                // The view takes the field of view's eye and direction before any regions are
                // drawn.
                _v3d.SetOrientation(fov.ViewOrientation3D);
                double _fovAngle = 0.0;

                DirectShape _boundingShape = null;

                // A non-zero horizontal angle is doubled, so 30 becomes 60. A zero angle falls
                // back to the owning camera's MaxAngle.
                if (fov.FOVHorisontalAngle != 0.0)
                {
                    _fovAngle = fov.FOVHorisontalAngle * 2;
                }
                else
                {
                    _fovAngle = fov.Owner.MaxAngle;
                }

                // Version 2 or higher draws regions and can return a bounding shape. Version 1 or
                // lower calls DrawTest with the computed angle, the object distance and the fixed
                // values 0.25 and 0.0001, which leaves the bounding shape null.
                if (fov.FOVVersion > 1)
                {
                    HelperFunctions.CreateCameraRegionsFOVv2(fov, axisCamera, document, view, _v3d, out _boundingShape);
                }
                else
                {
                    HelperFunctions.DrawTest(fov, axisCamera, document, view, _v3d, fov.Eye, fov.Forward, _fovAngle, fov.DistanceToObject, 0.25, 0.0001);
                }

                if (_createdView == true)
                {
                    document.Delete(_v3d.Id);
                }
                else
                {
                    // Subcategories are hidden again only when no view template controls the view.
                    if (!_v3d.HasViewTemplate())
                    {
                        HelperFunctions.HideViewVisibilitySubCategories(_v3d);
                    }

                    List<ElementId> hideAdditional = HelperFunctions.GetCanHideElementIds(_v3d, _FOVids);
                    if (hideAdditional.Count > 0)
                    {
                        _v3d.HideElements(hideAdditional);
                    }
                    // The pinned state is restored. A view that was locked is locked again with
                    // its current orientation, which is now the field-of-view orientation set
                    // above.
                    _v3d.Pinned = _pinned;
                    if (_locked)
                    {
                        _v3d.SaveOrientationAndLock();
                    }
                }

                // A bounding shape from the version-2 path is hidden in the plan view that was
                // passed in, not in the 3D view.
                if (_boundingShape?.Id != null)
                {
                    List<ElementId> _elemsToHide = new List<ElementId>();
                    _elemsToHide.Add(_boundingShape.Id);
                    view.HideElements(_elemsToHide);
                }

            }
            return Result.Succeeded;

        }






        /// <summary>
        /// Returns the view's visibility setting for the workset unchanged.
        /// </summary>
        public WorksetVisibility GetWorkset(View view, WorksetId worksetId)
        {
            return view.GetWorksetVisibility(worksetId);
        }
        /// <summary>
        /// Hides the workset both in the given view and in the document's default workset
        /// visibility settings. Each setting is written only when it is not already hidden.
        /// </summary>
        public void HideWorkset(Document doc, View view, WorksetId worksetId)
        {
            if (view.GetWorksetVisibility(worksetId) != WorksetVisibility.Hidden)
            {
                view.SetWorksetVisibility(worksetId, WorksetVisibility.Hidden);
            }

            WorksetDefaultVisibilitySettings settings = WorksetDefaultVisibilitySettings.GetWorksetDefaultVisibilitySettings(doc);
            if (settings.IsWorksetVisible(worksetId))
            {
                settings.SetWorksetVisibility(worksetId, false);
            }
        }
    }
}
