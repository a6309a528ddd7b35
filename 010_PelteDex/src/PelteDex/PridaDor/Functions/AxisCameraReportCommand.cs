/*
 * Revit external command that makes a 3D view for each field of view of the Axis cameras selected
 * in the active document. Execute collects the selected cameras, opens one transaction and gets an
 * extensible-storage schema by a fixed GUID. Each camera is wrapped in AxisCamera, and cameras
 * that are not valid are skipped. For each field of view, Execute builds a view name, looks up the
 * view already linked to that FOV id, and hands both to GenerateView. After a regeneration, each
 * new view is tidied. The transaction is then committed and the last generated view is made
 * active.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCameraReportCommand : IExternalCommand
    {
        /// <summary>
        /// Set at the start of each Execute and passed to the helpers that need the UI document
        /// rather than the database document.
        /// </summary>
        public UIDocument _doc = null;
        public AxisCameraReportCommand() { }


        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin(false, null);
            // Get UI document
            _doc = commandData.Application.ActiveUIDocument;
            Document rvtDoc = commandData.Application.ActiveUIDocument.Document;
            View activeView = commandData.Application.ActiveUIDocument.Document.ActiveView;
            log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            log.Info(@"FT3D command started");
            Logger.Analytics_TrackAction("Axis Camera Action", this.GetType().FullName + "" + System.Reflection.MethodInfo.GetCurrentMethod().Name, null, null);

            List<View3D> newCreatViews = new List<View3D>();
            View3D newFT3D = null;
            
            // Collect Axis cameras selected
            List<Element> axisSelectedCameras = new List<Element>();
            // A null result skips all the work and the command still reports success; an empty
            // list opens and commits a transaction that changes nothing.
            axisSelectedCameras = HelperFunctions.GetSelectedAxisCameras(_doc, "");
            if (axisSelectedCameras != null)
            {
                // In transaction scope
                using (Transaction tr = new Transaction(rvtDoc))
                {
                    tr.SetName(@"Create 3D Views");
                    tr.Start();
                    // This fixed GUID names the schema that links a camera's FOV id to its 3D
                    // view, which GetAssociated3dView and GenerateView use.
                    Guid guid = new Guid("d3773d0a-764f-463a-a57d-4e6fa7c43428");
                    Schema schema = HelperFunctions.GetOrCreateSchema(guid, rvtDoc);

                    if (schema == null) return Result.Succeeded;
                    foreach (Element elem in axisSelectedCameras)
                    {
                        // These visibility values are captured before any view is generated for
                        // this camera, then written back after all its FOVs are processed.
                        List<ParameterDetails> showFOVParameters = HelperFunctions.ShowFieldOfView(rvtDoc, elem);

                        //Axis camera wrpapper class
                        AxisCamera cam = new AxisCamera(elem);
                        // A message box appears only when parameters are missing; a camera that is
                        // invalid for other reasons is skipped silently.
                        if (!cam.Valid)
                        {
                            if (!cam.ParametersValidated)
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(Environment.NewLine, cam.MissingParameters), $"{cam.ModelName} - {cam.PartName}");
                            }
                            continue;
                        }
                        if (cam.FOV.Count == 0) continue;

                        // Numbers the views of one camera from 1 for GetViewName, so a camera's
                        // second FOV is passed 2.
                        int idx = 1;
                        foreach (FieldOfView fov in cam.FOV)
                        {
                            string camName = string.Empty;
                            // The camera name comes from the camera instance and the FOV id from
                            // the FOV's own instance; either stays empty when its parameter is
                            // absent.
                            Parameter param = cam.FamilyInstance.GetCameraNameParameter();
                            if (param != null)
                            {
                                camName = param.AsString();
                            }

                            string idFOV = string.Empty;
                            Parameter paran = fov.FamilyInstance.GetIDFOVParameter();
                            if (paran != null)
                            {
                                idFOV = paran.AsString();
                            }

                            string camNameLabel = HelperFunctions.GetViewName(cam, idx, camName, idFOV) + " [Axis FOV]";
                            // Finds the view already linked to this FOV id, if one exists, so
                            // GenerateView can act on it instead of treating the view as new.
                            ElementId elemId = cam.GetAssociated3dView(rvtDoc, schema, idFOV);
                            // On failure the command returns at once; the started transaction is
                            // disposed uncommitted, so Revit rolls back everything done so far.
                            bool result = HelperFunctions.GenerateView(cam, camNameLabel, elemId, rvtDoc, fov, tr, activeView, schema, idFOV, out newFT3D, true);
                            if (result == false)
                            {
                                return Result.Failed;
                            }
                            // newFT3D is overwritten by every call, so only non-null results are
                            // kept here for the cleanup pass below.
                            if (newFT3D != null) newCreatViews.Add(newFT3D);
                            idx++;
                        }
                        //modifed at last so it doesn't trigger the update before and override the new values
                        if (showFOVParameters.Count() > 0)
                        {
                            // Groups the parameter writes for this camera inside the outer
                            // transaction.
                            using (SubTransaction subTransaction = new SubTransaction(rvtDoc))
                            {
                                subTransaction.Start();
                                foreach (ParameterDetails param in showFOVParameters)
                                {
                                    // Read-only parameters keep their current value.
                                    if (!param.Parameter.IsReadOnly)
                                    {
                                        param.Parameter.Set(param.ShowFieldOfView);
                                    }
                                }
                                subTransaction.Commit();
                            }
                        }
                    }

                    rvtDoc.Regenerate(); //needed before adjusting view scale
                    ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_SectionBox);
                    // Section box elements are collected once and shared by every new view in the
                    // loop.
                    var cl = new FilteredElementCollector(rvtDoc).WhereElementIsNotElementType().WherePasses(filter);
                    List<Element> sectionBoxElements = cl.ToElements().ToList();
                    foreach (View3D v3d in newCreatViews)
                    {
                        var fovIds = HelperFunctions.CollectFOVids(_doc, v3d, null);
                        var eleIds2Hide = HelperFunctions.GetCanHideElementIds(v3d, fovIds);
                        if (eleIds2Hide.Count > 0) v3d.HideElements(eleIds2Hide);
                        HelperFunctions.SetViewSize(_doc, v3d, 50);
                        try
                        {
                            // The section box is matched by element name equal to the view name,
                            // and the first match is pinned; any exception is swallowed so the
                            // remaining views still get hidden elements and a size.
                            Element ele = sectionBoxElements.Where(a => a?.Name == v3d?.Name).FirstOrDefault();
                            if (ele != null) ele.Pinned = true;
                        } 
                        catch
                        {
                        }
                    }

                    tr.Commit();
                }
                // This is the view from the last GenerateView call, so nothing is activated if
                // that call returned null, even when earlier calls made views.
                if (newFT3D != null) HelperFunctions.SetActiveView(_doc, newFT3D);
                _doc.RefreshActiveView();
            }
            return Result.Succeeded;
        }

       
            
    }
}
