/*
 * Generates a 3D view for every field of view of the selected cameras and prepares those views for
 * a report. All work happens in one transaction. For each camera, field-of-view visibility is
 * changed, a view is created or reused per field-of-view instance, and the visibility parameters
 * are then written back in a subtransaction. After regeneration, each generated view hides what
 * the helpers report as hideable outside its field-of-view ids, gets a fixed size, and the camera
 * element whose name equals the view name is pinned. Only after the transaction is committed and
 * disposed is the last generated view made active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using log4net;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCameraReportCommand : IExternalCommand
    {
        /// <summary>
        /// Holds the active UI document for the helper calls, which take it instead of the DB
        /// document.
        /// </summary>
        public UIDocument _doc;

        public Result Execute(
            ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin(false);
            UIApplication application = commandData.Application;
            UIDocument uidoc = application.ActiveUIDocument;
            _doc = uidoc;
            Autodesk.Revit.DB.Document document = commandData.Application.ActiveUIDocument.Document;

            View activeView = document.ActiveView;
            Level genLevel = document.ActiveView.GenLevel;
            // Logs and reports a telemetry event naming the declaring type and method.
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("Axis Camera Report");
            TelemetryReporter.TrackEvent("Axis Camera Report", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " " + MethodBase.GetCurrentMethod()?.Name, null, null);
            List<View3D> generatedViews = [];
            View3D lastView = null;
            var axisCameras = new List<Element>();
            // A null result skips all view work, and the command still returns Succeeded.
            axisCameras = HelperFunctions.GetSelectedPridaDor(_doc, "cameras");

            if (axisCameras != null)
            {
                Transaction transaction = new Transaction(document);
                try
                {
                    transaction.SetName("Generate Field of View Report");
                    transaction.Start();
                    // The schema under this fixed GUID is passed to GetAssociated3dView and
                    // GenerateView. A null schema ends the command before any view is made.
                    Schema schema = HelperFunctions.GetOrCreateSchema(new System.Guid("785C6208-CE16-4efe-9006-A8C722019DD3"), document);
                    if (schema == null)
                    {
                        return Result.Succeeded;
                    }
                    foreach (Element cameraElement in axisCameras)
                    {
                        // The returned entries carry a parameter and a ShowFieldOfView value,
                        // which the subtransaction below writes back after the views are
                        // generated.
                        var fovVisibility = HelperFunctions.ShowFieldOfView(document, cameraElement);
                        var axisCamera = new AxisCamera(cameraElement);
                        // An invalid camera is skipped. A message listing the missing parameters
                        // appears only when the invalidity comes from failed parameter validation.
                        if (!axisCamera.Valid)
                        {
                            if (!axisCamera.ParametersValidated)
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(Environment.NewLine, axisCamera.MissingParameters), $"{axisCamera.ModelName} has not the required parameters for {axisCamera.PartName}");
                            }
                            continue;

                        }
                        // A camera with no field-of-view instances produces no views.
                        if (axisCamera.FOV.Count == 0)
                        {
                            continue;
                        }
                        var cameraNameStr = string.Empty;
                        var cameraNameParameter = PelteDex.Classes.RevitExtensions.FamilyInstanceExtension.GetCameraNameParameter(axisCamera.FamilyInstance);
                        if (cameraNameParameter != null)
                        {
                            cameraNameStr = cameraNameParameter.AsString();
                        }

                        // viewIndex counts the field-of-view instances of one camera from 1, so a
                        // camera with three instances passes 1, 2 and 3 to GetViewName. Each name
                        // gets the " FOV View" suffix.
                        int viewIndex = 1;
                        foreach (FieldOfView fov in axisCamera.FOV)
                        {
                            string id = string.Empty;
                            // The IDFOV value, or an empty string if the parameter is absent, is
                            // used in the view name and to find an already associated 3D view.
                            var idfovParameter = FamilyInstanceExtension.GetIDFOVParameter(fov.FamilyInstance);
                            if (idfovParameter != null)
                            {
                                id = idfovParameter.AsString();
                            }

                            string viewName = HelperFunctions.GetViewName(axisCamera, viewIndex, cameraNameStr, id) + " FOV View";
                            var associated3dView = axisCamera.GetAssociated3dView(document, schema, id);
                            // A false result returns Failed at once. The finally then disposes the
                            // transaction without Commit, so no view from this run is kept.
                            if (!HelperFunctions.GenerateView(axisCamera, viewName, associated3dView, document, fov, transaction, activeView, schema, id, out lastView, true))
                            {
                                
                                return Result.Failed;
                            }
                            // lastView is also read after the loop: the last non-null view is the one
                            // activated at the end.
                            if (lastView != null)
                            {
                                generatedViews.Add(lastView);
                            }
                            viewIndex++;
                        }
                        // Writes each writable recorded parameter back to its ShowFieldOfView
                        // value. This uses a SubTransaction, which only runs inside the open outer
                        // transaction.
                        if (fovVisibility.Count() > 0)
                        {
                            var subTransaction = new SubTransaction(document);
                            try
                            {
                                subTransaction.Start();
                                foreach (var v in fovVisibility)
                                {
                                    if (!v.Parameter.IsReadOnly)
                                        v.Parameter.Set(v.ShowFieldOfView);
                                }                                
                                subTransaction.Commit();
                            }
                            finally
                            {
                                subTransaction.Dispose();
                            }
                        }
                    }
                    // Regenerates the document so the new views and parameter changes are current
                    // before elements are collected and views adjusted.
                    document.Regenerate();
                    ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);
                    List<Element> desiredModels = new FilteredElementCollector(document).WhereElementIsNotElementType().WherePasses(filter)
                        .ToElements()
                        .ToList();

                    View activeview = commandData.Application.ActiveUIDocument.ActiveView;
                    foreach (View3D view3D in generatedViews)
                    {
                        // Hides, in each generated view, the elements the helper says can be
                        // hidden given that view's field-of-view ids, then sets the view size to
                        // 50.
                        List<ElementId> fovIds = HelperFunctions.CollectFOVids(_doc, view3D, null);
                        var idsToHide = HelperFunctions.GetCanHideElementIds(view3D, fovIds);
                        if (idsToHide.Count > 0)
                        {
                            view3D.HideElements(idsToHide);
                        }
                        HelperFunctions.SetViewSize(_doc, view3D, 50.0);

                        try
                        {
                            // Matches a camera element to a view by equal names, taking the first
                            // match. An exception while pinning is swallowed, so the remaining
                            // views are still processed.
                            var cameraToPin = desiredModels.FirstOrDefault((Element element) => element?.Name == view3D?.Name);
                            if (cameraToPin != null)
                            {
                                cameraToPin.Pinned = true;
                            }
                        }
                        catch
                        {
                        }
                    }

                    transaction.Commit();
                }
                finally
                {
                    transaction.Dispose();
                }
                // Done after the transaction block has ended. lastView holds the out value of the
                // final GenerateView call, and if that is null no view is activated.
                if (lastView != null)
                {
                    HelperFunctions.SetActiveView(_doc, lastView);
                }
                _doc.RefreshActiveView();
            }
            return Result.Succeeded;
        }
    }
}
