/*
 * Lets the user pick Axis camera elements and, in one transaction, makes sure a storage schema
 * exists, then builds or reuses one 3D view for each field of view of every valid camera. For each
 * camera, the ShowFieldOfView helper's entries are read before its views are generated, and each
 * entry's value is written back to its parameter afterwards. Once all cameras are processed, each
 * generated view gets its elements hidden, its size set, and the camera element whose name matches
 * the view pinned. After the commit, the view from the last generation call is activated and the
 * active view refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CustomExceptions;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;


namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Represents an external command to generate a camera report.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCameraReportCommand : ExternalCommand
    {
        /// <summary>
        /// Set at the start of Execute and passed to the helpers for selection, FOV id collection,
        /// view sizing and view activation.
        /// </summary>
        public UIDocument _doc = null;
        /// <summary>
        /// Represents an external command for generating an Axis Camera Report.
        /// </summary>
        public AxisCameraReportCommand()
        {
        }

        /// <summary>
        /// Executes the command to generate a camera report.
        /// </summary>
        public override void Execute()
        {
            HelperFunctions.SetDefaultAxisSkin(false);

            // Get the member values.
            ExternalCommandData uiApp = this.ExternalCommandData;
            this._doc = uiApp.Application.ActiveUIDocument;
            // Same UIDocument as _doc; this is its database document, used for transactions,
            // schema and element queries.
            Autodesk.Revit.DB.Document doc = uiApp.Application.ActiveUIDocument.Document;
            View activeView = doc.ActiveView;
            Level curentdView = doc.ActiveView.GenLevel;
            
            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("AxisCamerasReport Command");
            Telemetry.TrackEvent("AxisCameraReportCommand", $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}");

            List<View3D> views3d = new List<View3D>();
            // Overwritten by every GenerateView call through its out argument, so after the loops
            // it holds that last call's output, which may be null even if earlier views were
            // created.
            View3D view = null;

            var foundSelection = new List<Element>();
            foundSelection = HelperFunctions.GetSelectedAxisCameras(_doc, "Select Axis Cameras to Generate FOV Views");

            // A null selection ends the command without opening a transaction or refreshing the
            // view.
            if (foundSelection != null)
            {
                // All edits share this one transaction; the returns further down leave the using
                // block before Commit, and disposing an uncommitted Revit transaction rolls every
                // change back.
                using (Transaction transaction = new(doc))
                {
                    transaction.SetName("Camera: ShowFOV");
                    transaction.Start();

                    // ##### Create Schema
                    var schemaGuid = new Guid("797817D6-B1BC-45C6-9582-A85FF3E85970");
                    // The fixed GUID identifies the schema that GetAssociated3dView and
                    // GenerateView use to tie a 3D view to an FOV's idfov value.
                    var schema = HelperFunctions.GetOrCreateSchema(schemaGuid, doc);
                    if (schema == null)
                    {
                        return;
                    }

                    foreach (var element in foundSelection)
                    {
                        // Obtained before validation, but cameras that are invalid or have no FOVs
                        // reach a continue and never get these values written back.
                        var showFieldOfViewEntities = HelperFunctions.ShowFieldOfView(doc, element);

                        var currentPair = new AxisCamera(element);
                        if (!currentPair.Valid)
                        {
                            // A camera that is invalid although its parameters passed validation
                            // is skipped without any message.
                            if (!currentPair.ParametersValidated)
                            {
                                XtraMessageBox.Show(
                                    string.Join(Environment.NewLine, currentPair.MissingParameters),
                                    $"Parameter Missing - {currentPair.ModelName} - {currentPair.PartName}");
                            }
                            continue;
                        }

                        var count = currentPair.FOV.Count;
                        if (count == 0)
                        {
                            continue;
                        }

                        // One-based index used in view names; it advances only after a successful
                        // generation, so three FOVs are named with 1, 2 and 3.
                        int fovIndex = 1;
                        foreach (var currentFov in currentPair.FOV)
                        {
                            var cameraComment = string.Empty;
                            var cameraNameParam = currentPair.FamilyInstance.GetCameraNameParameter();
                            if (cameraNameParam != null)
                            {
                                cameraComment = cameraNameParam.AsString();
                            }
                            
                            var idfovValue = string.Empty;
                            var idfov = currentFov.FamilyInstance.GetIDFOVParameter();
                            if (idfov != null)
                            {
                                idfovValue = idfov.AsString();
                            }

                            // The helper's name gets " - Placed" appended, so a base name "X"
                            // becomes "X - Placed".
                            var viewName = HelperFunctions.GetViewName(currentPair,
                                fovIndex,
                                cameraComment,
                                idfovValue) + " - Placed";


                            // Looks up a 3D view already linked to this camera through the schema
                            // and the FOV's idfov value, and hands it to GenerateView.
                            var next = currentPair.GetAssociated3dView(doc, schema, idfovValue);

                            var generated = HelperFunctions.GenerateView(currentPair, viewName,
                                                    next, doc, currentFov,
                                                    transaction, activeView, schema,
                                                    idfovValue, out view);
                            // One failed generation aborts the whole command and rolls back all
                            // views made so far.
                            if (!generated)
                            {
                                return;
                            }

                            // Only non-null views are kept for the hiding, sizing and pinning pass
                            // below.
                            if (view != null)
                            {
                                views3d.Add(view);
                            }
                            fovIndex += 1;
                        }
                        
                        if (showFieldOfViewEntities.Count() > 0)
                        {
                            // Writes the captured values in a nested sub-transaction; read-only
                            // parameters are skipped and the result of Set is not checked.
                            using (SubTransaction subTransaction = new SubTransaction(doc))
                            {
                                subTransaction.Start();
                                foreach (var showFieldOfViewEntity in showFieldOfViewEntities)
                                {
                                    if (showFieldOfViewEntity.Parameter.IsReadOnly == false)
                                    {
                                        var success = showFieldOfViewEntity.Parameter.Set(showFieldOfViewEntity.ShowFieldOfView);
                                    }
                                }
                                subTransaction.Commit();
                            }
                        }
                    }

                    // With manual regeneration, this brings the new views and elements up to date
                    // before they are collected and hidden.
                    doc.Regenerate();

                    // Collect the camera elements of the views
                    List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
                    builtInCategories.Add(BuiltInCategory.OST_Cameras);
                    ElementCategoryFilter catFilter = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);

                    FilteredElementCollector fec = new FilteredElementCollector(doc);

                    // Gathers every camera-category instance in the whole document; these are
                    // later matched to views purely by name.
                    List<Element> FOVs = fec.WhereElementIsNotElementType().WherePasses(catFilter).ToElements().ToList();

                    View currentView = uiApp.Application.ActiveUIDocument.ActiveView;
                    
                    foreach (var currentView3d in views3d)
                    {
                        // Ids are collected separately for each generated view and filtered down
                        // to those that view can hide.
                        var fovids = HelperFunctions.CollectFOVids(_doc, currentView3d);

                        var elementsToHide = HelperFunctions.GetCanHideElementIds(currentView3d, fovids);

                        // Hides elements in FOVs
                        if (elementsToHide.Count > 0)
                        {
                            currentView3d.HideElements(elementsToHide);
                        }

                        // The views aren't set to the proper size until the elements are hidden,
                        // so set the size here
                        HelperFunctions.SetViewSize(_doc, currentView3d as View3D);

                        // Finally Pin the Matching Axis Camera in the corresponding 3d View
                        try
                        {
                            // Pins only the first camera whose Name equals the view name; the
                            // empty catch keeps a pin failure from stopping the remaining views.
                            var FindElement = FOVs.Where(e => e?.Name == currentView3d?.Name).FirstOrDefault();
                            if (FindElement != null)
                            {
                                FindElement.Pinned = true;
                            }
                        }
                        catch { }
                    }

                    // Commits views, hidden elements, sizes, pins and parameter writes together.
                    transaction.Commit();
                }

                // Set active view to the last created view
                {
                    // Skipped when the final GenerateView call returned no view, even if earlier
                    // views exist.
                    if (view != null)
                    {
                        HelperFunctions.SetActiveView(_doc, view);
                    }
                }
                
                // Runs after the transaction so the display reflects the committed changes.
                _doc.RefreshActiveView();
            }
        }
    }
}
