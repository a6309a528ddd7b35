/*
 * Keeps camera elements and their field-of-view graphics consistent as the Revit model changes.
 * Execute takes the added and modified elements that GetAxisCamera matches against the camera
 * schema GUID, plus the raw deleted ids. For each modified camera it finds filled regions and
 * direct shapes whose comment contains the camera's id, and records the views that show them. It
 * then strips the schema entry from added cameras, updates modified cameras, and on deletion
 * removes collision domains and orphaned camera views. Finally it unhides the FOV family instances
 * in the recorded views, swallowing every exception so Revit never receives one.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using PelteDex.Classes.RevitExtensions;

using DevExpress.XtraEditors.Filtering;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Net.WebSockets;
using System.Windows.Media;
using WinForms = System.Windows.Forms;

using static PelteDex.PridaDor.Functions.HelperFunctions;

namespace PelteDex.PridaDor.Functions {
    public class AxisCameraUpdater : IUpdater {
        /// <summary>
        /// Initialised before the constructor body runs, so the constructor can build the UpdaterId
        /// from it.
        /// </summary>
        public Guid updaterGuid = new Guid(CameraGUIDs.cameraUpdaterGUID);
        private AddInId m_appId = null;
        private UpdaterId m_updaterId = null;

        /// <summary>
        /// Revit identifies the updater by this pair of the add-in id and the fixed GUID.
        /// </summary>
        public AxisCameraUpdater(AddInId id) {
            m_appId = id;
            m_updaterId = new UpdaterId(m_appId, updaterGuid);
        }
        /// <summary>
        /// Releases both ids and nulls them, so after Dispose GetUpdaterId returns null.
        /// </summary>
        public void Dispose() {
            if (m_appId != null) {
                m_appId.Dispose();
                m_appId = null;
            }
            if (m_updaterId != null) {
                m_updaterId.Dispose();
                m_updaterId = null;
            }
        }

        public void Execute(UpdaterData data) {
            try {
                // Checked before the document is touched, so setting the global flag turns off all
                // of the work below.
                if (Global.TemporarilyDisableUpdaters) {
                    return;
                }
                Document doc = data.GetDocument();
                // Family documents hold no placed cameras, so they are skipped.
                if (doc.IsFamilyDocument) { return; }

                // Only modified and added elements are filtered by the camera schema. Deleted ids
                // are kept as they are, because deleted elements can no longer be looked up to
                // test for the schema.
                var modifiedCameras = GetAxisCamera(doc, data.GetModifiedElementIds().ToList(), CameraGUIDs.cameraSchemaGUID);
                var addedCameras = GetAxisCamera(doc, data.GetAddedElementIds().ToList(), CameraGUIDs.cameraSchemaGUID);
                var deletedCameras = data.GetDeletedElementIds().ToList();

                // viewsAffected collects the owner views of matching filled regions.
                // viewsAffectedDeleted collects the 3D views where matching direct shapes are
                // visible.
                List<View> viewsAffected = new List<View>();
                List<View> viewsAffectedDeleted = new List<View>();
                List<DirectShape> camFOV3d = new List<DirectShape>();
                var deletedFOVids = new List<Element>();

                foreach (Element element in modifiedCameras!) {

                    Element camera = (Element)element;
                    long camIdValue = camera.Id.Value;

                    // FilledRegion GuID v.1
                    var camFilledRegions = doc.GetElements<FilledRegion>();
                    // The match is a case-insensitive substring test of the element comment
                    // against the camera id's text. All filled regions are collected again for
                    // each modified camera.
                    var camFilledRegionsTEST = camFilledRegions.Where(x => x.GetComment().ToLower().Contains(camIdValue.ToString().ToLower())).Select(x => x.Id).ToList();
                    var camFilledRegionTest = camFilledRegions.Where(x => x.GetComment().ToLower().Contains(camIdValue.ToString().ToLower())).ToList();
                    // Adds the owner views of the matching regions, without duplicates for this
                    // camera. The same view can still be added again by a later camera.
                    viewsAffected.AddRange(GetViewsWithFilledRegion(doc, camFilledRegionTest));

                    //{DirectShape GuID v.1}
                    var camDirectShapes = doc.GetElements<DirectShape>();
                    var camDirectShapesTEST = camDirectShapes.Where(x => x.GetComment().ToLower().Contains(camIdValue.ToString().ToLower())).Select(x => x.Id).ToList();
                    var camDirectShapeId = camDirectShapes.Where(x => x.GetComment().ToLower().Contains(camIdValue.ToString().ToLower())).ToList();

                    var viewsFOV2d = camDirectShapeId;
                    if (viewsFOV2d.Count > 0) {
                        // The active view is captured once and used for every shape whose
                        // ApplicationDataId is empty.
                        View viewCurrent = doc.ActiveView;
                        foreach (DirectShape camDirectShape in camDirectShapeId) {
                            // ApplicationDataId is read as a view id in text form. For example,
                            // "5012" becomes ElementId 5012, and that view is kept only if it is a
                            // View3D in which the shape is not hidden. Text that does not parse is
                            // skipped silently.
                            string fov2dDescription = camDirectShape.ApplicationDataId;
                            if (!string.IsNullOrEmpty(fov2dDescription)) {
                                if (long.TryParse(fov2dDescription, out long fov2dViewId)) {
                                    ElementId fov2dviewElementId = new ElementId(fov2dViewId);
                                    Element fov2dview = doc.GetElement(fov2dviewElementId);
                                    if (fov2dview is View3D) {
                                        var fov = (View3D)fov2dview;
                                        if (!camDirectShape.IsHidden(fov)) {
                                            viewsAffectedDeleted.Add(fov);
                                        }
                                    }
                                }
                            } else {
                                // A shape with no stored view id falls back to the active view,
                                // but only when that view is 3D.
                                if (viewCurrent is View3D) {
                                    var viewcur = (View3D)viewCurrent;
                                    viewsAffectedDeleted.Add(viewcur);
                                }
                            }
                        }
                    }

                }

                try {
                    // Clears the GUID schema value on newly added cameras, for example copies, by
                    // writing an empty string. A failure on one element is ignored so the
                    // remaining elements are still processed.
                    Schema schema = SettingsLoader.GetCameraGuid(doc);
                    foreach (Element el in addedCameras) {
                        try {
                            SettingsLoader.RemoveGuidSchemaToElement(doc, schema, el.Id, string.Empty);
                        } catch (Exception ex) { }
                    }
                } catch (Exception ex) {
                }

                // Created here and handed to the helpers. The finally block disposes it even if a
                // helper throws.
                Transaction t = new Transaction(doc, "Cameras updater");
                try {
                    UpdateCameras(doc, modifiedCameras, t, null, false);

                    // Deleted ids are not filtered to cameras, so any deletion triggers
                    // collision-domain cleanup and the sweep for orphaned camera views.
                    if (deletedCameras.Count > 0) {
                        DeleteCollisionDomains(doc, deletedCameras, t);
                        DelayedGuidsUpdateAndPin(doc, t);
                    }

                    if (modifiedCameras.Count > 0) {
                        // FOV ids are gathered and unhidden only when at least one view was
                        // recorded for a modified camera.
                        if (viewsAffected.Count > 0 || viewsAffectedDeleted.Count > 0) {
                            var _doc = new UIDocument(doc);
                            View view = _doc.ActiveView;
                            // Resolves the modified cameras to the ids of their FOV family
                            // instances. These are the ids that get unhidden.
                            var SelectedAXISCameras = CollectFOVidsForModifiedCameras(_doc, view, modifiedCameras, CameraGUIDs.cameraFOVidentifier);
                            UnHideCameraFOV(viewsAffected, SelectedAXISCameras);
                            if (viewsAffectedDeleted.Count > 0) {
                                UnHideCameraFOV(viewsAffectedDeleted, SelectedAXISCameras);
                            }
                        }
                    }

                } finally {
                    t.Dispose();
                }

            } catch(Exception e) {

            }
            
        }

        /// <summary>
        /// Returns the section box of a 3D view in model coordinates by transforming its Min and
        /// Max corners. If the box is off, it is switched on just to read it and then switched
        /// back, which changes the view and so needs an open transaction. For example, Min (0,0,0)
        /// and Max (10,5,3) with a translation of (100,0,0) give Min (100,0,0) and Max (110,5,3).
        /// </summary>
        public static BoundingBoxXYZ ChangeAndTransformSectioBoxInView(View3D view) {
            bool visChange = false;
            if (!view.IsSectionBoxActive) {
                view.IsSectionBoxActive = true;
                visChange = true;
            }
            var camposBox = view.GetSectionBox();
            var x = camposBox.Transform;
            var gmax = camposBox.Max;
            var gmin = camposBox.Min;
            var gmaxoffset = x.OfPoint(gmax);
            var gminoffset = x.OfPoint(gmin);

            BoundingBoxXYZ viewAABB = new BoundingBoxXYZ();
            viewAABB.Max = new XYZ(gmaxoffset.X, gmaxoffset.Y, gmaxoffset.Z);

            viewAABB.Min = new XYZ(gminoffset.X, gminoffset.Y, gminoffset.Z);

            if (visChange) {
                view.IsSectionBoxActive = false;
            }
            return viewAABB;
        }

        /// <summary>
        /// Axis-aligned overlap test: the boxes are disjoint only if they are separated on some
        /// axis. Because the comparisons are strict, boxes that merely touch count as intersecting.
        /// For example, box1.Max.X = 5 and box2.Min.X = 5 is an intersection.
        /// </summary>
        private bool AreBoundingBoxesIntersecting(BoundingBoxXYZ box1, BoundingBoxXYZ box2) {
            return !(box1.Max.X < box2.Min.X ||
                     box1.Min.X > box2.Max.X ||
                     box1.Max.Y < box2.Min.Y ||
                     box1.Min.Y > box2.Max.Y ||
                     box1.Max.Z < box2.Min.Z ||
                     box1.Min.Z > box2.Max.Z);
        }

        /// <summary>
        /// Unpins every camera, deletes the orphaned camera views, then queries the cameras again
        /// and re-pins them. If an exception occurs, the remaining steps are skipped and the
        /// cameras may stay unpinned.
        /// </summary>
        private static void DelayedGuidsUpdateAndPin(Document doc, Transaction t) {
            try {
                var cameras = HelperFunctions.GetCameras(doc);
                foreach (Element cam in cameras) {
                    cam.Pinned = false;
                }
                var deleted = DeleteCameraViews(doc, t);
                foreach (var vid in deleted) {
                    if (vid != null) {
                        doc.Delete(vid);
                    }
                }
                var pinnedcameras = HelperFunctions.GetCameras(doc);
                foreach (Element cam in pinnedcameras) {
                    if( cam != null) {
                        cam.Pinned = true;
                    }
                }
                
            }catch (Exception ex) {
            }
        }

        /// <summary>
        /// Selects non-template 3D views whose camera-view entity stores InvalidElementId as the
        /// linked camera id, meaning the camera is gone. Each one is unpinned and unlocked so the
        /// caller can delete it. If the schema was never registered, the list is empty.
        /// </summary>
        private static List<ElementId> DeleteCameraViews(Document doc, Transaction t) {
            var deletedCameraViewElementIds = new List<ElementId>();
            var views = HelperFunctions.Get3DViews(doc);
            var viewSchema = Schema.Lookup(new Guid(HelperFunctions.cameraViewGUID));

            if (viewSchema != null) {
                var schema = HelperFunctions.GetOrCreateSchema(new Guid(HelperFunctions.cameraViewGUID), doc);
                foreach (View3D view in views) {
                    if (view.IsTemplate) { continue; }
                    if (view != null) {
                        Entity e = view.GetEntity(schema);
                        if (e != null && e.IsValid()) {
                            var check = e.Get<ElementId>(HelperFunctions.cameraSchemaElementId);
                            if (check != null && check.Value == ElementId.InvalidElementId.Value) {
                                deletedCameraViewElementIds.Add(view.Id);
                                view.Pinned = false;
                                view.Unlock();
                            }
                        }
                    }
                }
            }
            return deletedCameraViewElementIds;
        }

        /// <summary>
        /// For each view, asks the helper which of the given ids are hidden there, and calls
        /// UnhideElements only when at least one is.
        /// </summary>
        private static void UnHideCameraFOV(List<View> viewsAffected, List<ElementId> SelectedAXISCameras) {
            foreach (View view in viewsAffected) {
                var ids = HelperFunctions.GetHiddenElementIds(view, SelectedAXISCameras);
                if (ids.Count > 0) {
                    view.UnhideElements(ids);
                }
            }
        }

        /// <summary>
        /// Removes duplicates by view id, so each owner view appears once however many regions it
        /// holds. Regions whose owner is not a View are skipped.
        /// </summary>
        public static List<View> GetViewsWithFilledRegion(Document doc, List<FilledRegion> camFilledRegions) {
            Dictionary<ElementId, View> viewDict = new Dictionary<ElementId, View>();

            foreach (FilledRegion camFilledRegion in camFilledRegions) {
                View view = doc.GetElement(camFilledRegion.OwnerViewId) as View;
                if (view != null && !viewDict.ContainsKey(view.Id)) {
                    viewDict.Add(view.Id, view);
                }
            }

            // Converti il dizionario in una lista e restituiscila
            List<View> viewList = viewDict.Values.ToList();
            return viewList;
        }

        /// <summary>
        /// FOV roots are family instances whose family name starts with the identifier followed by
        /// " -". For example, "FOV" matches "FOV - Wide". Each given element is kept if it is
        /// itself a root. Otherwise its subcomponents are checked with a looser prefix test without
        /// " -", and a subcomponent is kept only if it is also in the root list. An exception stops
        /// the loop and returns the ids found so far.
        /// </summary>
        public static List<ElementId> CollectFOVidsForModifiedCameras(UIDocument _doc, View view, List<Element> SelectedAXISCameras = null, string fovidentifier = "FOV") {

            List<ElementId> justarootelements = new List<ElementId>();

            // A null list becomes empty, so the result is an empty list.
            var SelectAll = (SelectedAXISCameras ?? new List<Element>()).Select(x => x.Id).ToList();

            // Recupera tutte le FamilyInstance e salva in lista
            var SurroundAxisFamily = new FilteredElementCollector(_doc.Document)
              .OfClass(typeof(FamilyInstance))
              .Cast<FamilyInstance>()
              .ToList();

            // filtro per famiglie FOV e mette gli id in una lista
            var allRootElements = SurroundAxisFamily
              .Where(x => x.Symbol.FamilyName.StartsWith(fovidentifier + " -"))
              .Select(x => x.Id)
              .ToList();
                      
            try {
                if (SelectAll.Count > 0) {
                    foreach (var SelectAx in SelectAll) {

                        var firstSubElement = allRootElements
                                             .FirstOrDefault(x => x.Value == SelectAx.Value);
                        if (firstSubElement != null) {
                            justarootelements.Add(firstSubElement);
                        } else {
                            // Se non è stato trovato un ElementId valido tra i subelements delle FamilyInstances, cerca tra gli elementi generali
                            var elemento = _doc.Document.GetElement(SelectAx) as FamilyInstance;
                            if (elemento != null) {
                                var SubElementsId = elemento.GetSubComponentIds();
                                var FirstRootFOV = SubElementsId
                                    .Where(x => _doc.Document.GetElement(x) as FamilyInstance is FamilyInstance element
                                            && (element.Symbol?.Family?.Name?.StartsWith(fovidentifier ?? string.Empty) ?? false));

                                foreach (var ai in FirstRootFOV) {
                                    var firstSubElementExt = allRootElements.FirstOrDefault(x => x.Value == ai.Value);
                                    if (firstSubElementExt != null) {
                                        justarootelements.Add(firstSubElementExt);
                                    }
                                }
                            }
                        }
                    }

                }
            } catch (Exception ex) {
                // Gestione eccezioni
            }

            return justarootelements;
        }

        /// <summary>
        /// Same deduplication as GetViewsWithFilledRegion, applied to the owner views of direct
        /// shapes.
        /// </summary>
        public static List<View> GetViewsWithDirectShapes(Document doc, List<DirectShape> camDirectShape) {
            Dictionary<ElementId, View> viewDict = new Dictionary<ElementId, View>();

            foreach (DirectShape camFilledRegion in camDirectShape) {
                View view = doc.GetElement(camFilledRegion.OwnerViewId) as View;
                if (view != null && !viewDict.ContainsKey(view.Id)) {
                    viewDict.Add(view.Id, view);
                }
            }

            // Converti il dizionario in una lista e restituiscila
            List<View> viewList = viewDict.Values.ToList();
            return viewList;
        }


        /// <summary>
        /// Returns the ID of your IUpdater object
        /// </summary>
        public UpdaterId GetUpdaterId() {
            return m_updaterId;
        }

        /// <summary>
        /// Gets the priority of this IUpdater object.
        /// </summary>
        public ChangePriority GetChangePriority() {
            // Revit runs updaters in order of ChangePriority, so this value places the updater in
            // the MEPSpaces group.
            return ChangePriority.MEPSpaces;
        }

        /// <summary>
        /// Gets the name of this IUpdater.
        /// </summary>
        public string GetUpdaterName() {
            return "CamerasUpdater";
        }

        /// <summary>
        /// Gets a description of this IUpdater.
        /// </summary>
        public string GetAdditionalInformation() {
            return "Cameras Updater";
        }
    }
}
