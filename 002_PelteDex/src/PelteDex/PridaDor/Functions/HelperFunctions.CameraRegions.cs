/*
 * Builds the Revit graphics for one camera's field of view, split into resolution zones.
 * CreateCameraRegionsFOVv2 is the entry point. It works out an eye height and a symmetric sweep
 * angle, runs CollectRegions, picks fill patterns, and fixes the order of the resolution guides
 * before AssignFilledRegionTypes gives them region types. In a plan view without 3D, each guide's
 * sub-regions become pinned filled regions. Otherwise the sub-regions become curve-loop profiles,
 * and with run3d the outermost profile is extruded, intersected with the field-of-view family
 * solid and stored as a pinned DirectShape. Revit only allows these element creations inside an
 * open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using log4net;

namespace PelteDex.PridaDor.Functions
{ 
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Turns each loop into its own filled region. Loops for which CreateFilledRegion returns
        /// null are skipped, and every region that is created is pinned, given the line style and
        /// tagged with the camera and field-of-view ids.
        /// </summary>
        private static void CreateRegionsFromLoops(FieldOfView fov, AxisCamera camera, Document doc, View view, List<List<XYZ>> loops, FilledRegionType regionType, GraphicsStyle lineStyle)
        {
            foreach (List<XYZ> loop in loops)
            {
                FilledRegion region = CreateFilledRegion(doc, view, loop, regionType);
                if (region == null)
                {
                    continue;
                }

                region.Pinned = true;
                region.SetLineStyle(lineStyle);
                TagRegionWithIds(region, fov, camera);
            }
        }

        /// <summary>
        /// Needs at least three points, the fewest that can close a polygon. With two or fewer
        /// points nothing is created and CreateFilledRegion is never called.
        /// </summary>
        private static void CreateRegionIfValid(FieldOfView fov, AxisCamera camera, Document doc, View view, List<XYZ> points, FilledRegionType regionType, GraphicsStyle lineStyle)
        {
            if (points.Count > 2)
            {
                FilledRegion region = CreateFilledRegion(doc, view, points, regionType);
                if (region != null)
                {
                    region.Pinned = true;
                    region.SetLineStyle(lineStyle);
                    TagRegionWithIds(region, fov, camera);
                }
            }
        }

        /// <summary>
        /// Unlike CreateRegionIfValid, this does no point-count check, so a bad outline is only
        /// caught by CreateFilledRegion returning null.
        /// </summary>
        private static void CreateRegion(FieldOfView fov, AxisCamera camera, Document doc, View view, List<XYZ> points, FilledRegionType regionType, GraphicsStyle lineStyle)
        {
            FilledRegion region = CreateFilledRegion(doc, view, points, regionType);
            if (region != null)
            {
                region.Pinned = true;
                region.SetLineStyle(lineStyle);
                TagRegionWithIds(region, fov, camera);
            }
        }

        /// <summary>
        /// Stores "cameraId, separator, fovId" in the region's comment, so each region records
        /// which camera and field-of-view instances produced it. For example, ids 1234 and 5678
        /// give "1234", then the separator, then "5678".
        /// </summary>
        private static void TagRegionWithIds(FilledRegion region, FieldOfView fov, AxisCamera camera)
        {
            long cameraId = camera.FamilyInstance.Id.Value;
            string separator = StringTable.bwk(-1962645929);
            long fovId = fov.FamilyInstance.Id.Value;
            region.SetComment($"{cameraId}{separator}{fovId}");
        }

        /// <summary>
        /// ds stays null unless run3d is set and the DirectShape is created. Any exception not
        /// caught inside is shown to the user as a message box and not rethrown.
        /// </summary>
        public static void CreateCameraRegionsFOVv2(FieldOfView fov, AxisCamera cam, Document doc, View activeView, View3D view3D, bool run3d, out DirectShape ds)
        {
            ds = null;
            try
            {
                List<Solid> solids = new List<Solid>();
                double height = 0d;
                // With no active view, the method returns at once, leaving ds null and creating
                // nothing.
                if (activeView == null)
                {
                    return;
                }

                // Plan views take the view's cut height. Other views with run3d use the camera's
                // insertion Z minus its offset plus 4 feet (Revit's internal unit), so Z 10 and
                // offset 2 give 12. In any other case the height stays 0.
                if (activeView is ViewPlan)
                {
                    height = activeView.GetCutHeight();
                }
                else if (run3d)
                {
                    double offset = cam.Offset;
                    FamilyInstance cameraInstance = cam.FamilyInstance;
                    double cameraZ = cameraInstance.GetTotalTransform().Origin.Z;
                    height = cameraZ - offset + 4d;
                }

                // The eye is moved to the chosen height and the forward vector loses its Z part,
                // which keeps the angular sweep in a horizontal plane.
                XYZ eyePoint = new XYZ(fov.Eye.X, fov.Eye.Y, height);
                XYZ forward = new XYZ(fov.Forward.X, fov.Forward.Y, 0d);
                double angle;
                // A nonzero horizontal angle is doubled to give the full sweep, so 0.5 rad becomes
                // 1.0 rad and runs from -0.5 to 0.5. A zero angle falls back to the owner's
                // MaxAngle, which is used as the full sweep without doubling.
                if (fov.FOVHorisontalAngle != 0d)
                {
                    angle = fov.FOVHorisontalAngle * 2d;
                }
                else
                {
                    angle = fov.Owner.MaxAngle;
                }

                double startAngle = -angle / 2d;
                double endAngle = angle / 2d;
                // GetNiceIntervalRadians turns the fixed base interval and the total angle into
                // the step for CollectRegions. This call happens before any guide ordering or
                // region creation below.
                double step = GetNiceIntervalRadians(0.004363323129985824, angle);
                CollectRegions(fov, cam, doc, view3D, eyePoint, forward, startAngle, endAngle, step);

                // noGridPattern is the first pattern with no fill grids. The hatch pattern is
                // chosen in order of preference: one of two named patterns, then any pattern with
                // two grids, then noGridPattern. Both may still be null if the document has no
                // matching patterns.
                List<FilledRegionType> regionTypes = doc.GetElements<FilledRegionType>();
                List<Patterns> patterns = doc.GetFillPatterns();
                Patterns noGridPattern = patterns.Where(pattern => pattern.FillPattern.GetFillGrids().Count == 0).FirstOrDefault();
                Patterns hatchPattern = patterns.Where(pattern => pattern.FillPattern.Name == StringTable.bwk(-1962633497)).FirstOrDefault();
                if (hatchPattern == null)
                {
                    hatchPattern = patterns.Where(pattern => pattern.FillPattern.Name == StringTable.bwk(-1962633487)).FirstOrDefault();
                }

                if (hatchPattern == null)
                {
                    hatchPattern = patterns.Where(pattern => pattern.FillPattern.GetFillGrids().Count == 2).FirstOrDefault();
                }

                if (hatchPattern == null)
                {
                    hatchPattern = noGridPattern;
                }

                // Guides are reversed from draw order. A hidden behind-window guide is appended if
                // one exists, the user-defined guide is moved last and the max guide first. For
                // example, draw order [A, Max, UD] reverses to [UD, Max, A], then becomes [Max, A,
                // UD].
                List<ResolutionGuide> guides = fov.VisibleResolutionGuidesInDrawOrder;
                guides.Reverse();
                ResolutionGuide userDefinedGuide = guides.Where(guide => guide.ZoneType == ResolutionGuideZoneType.UserDefined).FirstOrDefault();
                ResolutionGuide maxGuide = guides.Where(guide => guide.ZoneType == ResolutionGuideZoneType.Max).FirstOrDefault();
                ResolutionGuide behindWindowGuide = guides.Where(guide => guide.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();
                if (behindWindowGuide == null)
                {
                    behindWindowGuide = fov.ResolutionGuides.Where(guide => guide.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();
                    if (behindWindowGuide != null)
                    {
                        guides.Add(behindWindowGuide);
                    }
                }

                if (userDefinedGuide != null)
                {
                    guides.Remove(userDefinedGuide);
                    guides.Add(userDefinedGuide);
                }

                if (maxGuide != null)
                {
                    guides.Remove(maxGuide);
                    guides.Insert(0, maxGuide);
                }

                // Dead-zone removal must happen before region types are assigned, so that
                // AssignFilledRegionTypes sees the final list in its final order.
                RemoveDeadZoneGuide(fov, cam, guides, maxGuide);
                AssignFilledRegionTypes(doc, regionTypes, noGridPattern, hatchPattern, guides);

                List<IList<CurveLoop>> profileLoops = new List<IList<CurveLoop>>();
                string typeName = string.Empty;
                // The 2D path draws sub-regions directly. The other path builds profiles from the
                // guides in their natural order. When there are more than two non-behind-window
                // guides, typeName takes the last guide's region type name, or the
                // second-to-last's if both share the same FarDistance. Otherwise typeName stays
                // empty.
                if (activeView is ViewPlan && !run3d)
                {
                    CreateSubRegionRegions(fov, cam, doc, activeView, guides);
                }
                else
                {
                    List<ResolutionGuide> orderedGuides = fov.VisibleResolutionGuidesInOrder;
                    CreateProfileLoops(cam, doc, activeView, orderedGuides, out profileLoops);
                    List<ResolutionGuide> visibleGuides = orderedGuides.Where(guide => guide.ZoneType != ResolutionGuideZoneType.BehindWindow).ToList();
                    if (visibleGuides.Count > 2)
                    {
                        ResolutionGuide lastGuide = visibleGuides.LastOrDefault();
                        if (visibleGuides[visibleGuides.Count - 2].FarDistance == lastGuide.FarDistance)
                        {
                            typeName = visibleGuides[visibleGuides.Count - 2].FilledRegionType.Name;
                        }
                        else
                        {
                            typeName = lastGuide.FilledRegionType.Name;
                        }
                    }
                }

                // Regenerating here lets the geometry reads below see the elements created above.
                // Without run3d, the method ends here with ds null.
                doc.Regenerate();
                if (!run3d)
                {
                    return;
                }

                // The field-of-view solid is the largest-volume solid of the family instance. Only
                // the last profile is used for the 3D shape. If there are no profiles, outerLoops
                // is null, the loop below throws, and the outer catch reports it.
                FamilyInstance fovInstance = fov.FamilyInstance;
                solids = GetSolids(fovInstance);
                Solid fovSolid = solids.Where(solid => solid.Volume == solids.Max(s => s.Volume)).FirstOrDefault();
                IList<CurveLoop> outerLoops = profileLoops.LastOrDefault();
                IList<CurveLoop> offsetLoops = new List<CurveLoop>();

                foreach (CurveLoop loop in outerLoops)
                {
                    XYZ normal = new XYZ(0d, 0d, 1d);
                    // Each loop is offset by a fixed 0.164041 feet in the plane whose normal is +Z
                    // before extrusion.
                    offsetLoops.Add(CurveLoop.CreateViaOffset(loop, 0.164041, normal));
                }

                // The extrusion runs depth + 2 along +Z and is then shifted down by maxZ - originZ
                // + 1. For example, maxZ 3, minZ -1 and origin 0 give depth 4, an extrusion length
                // of 6 and a shift of -4.
                BoundingBoxXYZ box = fovSolid.GetBoundingBox();
                double maxZ = box.Max.Z;
                double minZ = box.Min.Z;
                double originZ = box.Transform.Origin.Z;
                double depth = maxZ + Math.Abs(minZ);
                XYZ direction = XYZ.BasisZ;
                // The solid takes its material and graphics style from the FOV solid's first face.
                // If both are null, it uses the instance's first material id with an invalid
                // style.
                FaceArray faces = fovSolid?.Faces;
                Face firstFace = faces != null ? faces[0] : null;
                ElementId materialId = firstFace?.MaterialElementId;
                ElementId graphicsStyleId = firstFace?.GraphicsStyleId;
                ICollection<ElementId> materialIds = fovInstance.GetMaterialIds(false);
                SolidOptions options;
                if (materialId != (ElementId)null || graphicsStyleId != (ElementId)null)
                {
                    options = new SolidOptions(materialId, graphicsStyleId);
                }
                else
                {
                    options = new SolidOptions(materialIds.FirstOrDefault(), ElementId.InvalidElementId);
                }

                Solid extrusion = GeometryCreationUtilities.CreateExtrusionGeometry(offsetLoops, direction, depth + 2d, options);
                XYZ shift = new XYZ(0d, 0d, originZ - maxZ - 1d);
                Transform translation = Transform.CreateTranslation(shift);
                Solid movedExtrusion = SolidUtils.CreateTransformed(extrusion, translation);
                try
                {
                    // A failed intersection shows a message box. An ArgumentException while
                    // building the DirectShape is swallowed, so ds may stay null without any
                    // notice.
                    Solid intersection = BooleanOperationsUtils.ExecuteBooleanOperation(movedExtrusion, fovSolid, BooleanOperationsType.Intersect);
                    List<GeometryObject> shapeGeometry = new List<GeometryObject>();
                    shapeGeometry.Add(intersection);
                    try
                    {
                        DirectShapeLibrary library = DirectShapeLibrary.GetDirectShapeLibrary(doc);
                        // The type name is a fixed prefix plus typeName. On the created instance,
                        // the comment holds the camera's element id and ApplicationDataId holds
                        // the active view's id.
                        DirectShapeType shapeType = DirectShapeType.Create(doc, StringTable.bwk(-1962634824) + typeName, new ElementId(BuiltInCategory.OST_GenericModel));
                        shapeType.SetShape(new List<GeometryObject>(shapeGeometry));
                        library.AddDefinitionType(StringTable.bwk(-1962634856), shapeType.Id);
                        ds = DirectShape.CreateElementInstance(doc, shapeType.Id, shapeType.Category.Id, StringTable.bwk(-1962634856), Transform.Identity);
                        ds.SetTypeId(shapeType.Id);
                        ds.ApplicationId = StringTable.bwk(-1962634647);
                        ds.SetShape(new List<GeometryObject>(shapeGeometry));
                        ds.SetName(StringTable.bwk(-1962634625));
                        ds.SetComment(cam.FamilyInstance.Id.ToString());
                        ds.ApplicationDataId = activeView.Id.ToString();
                        ds.Pinned = true;
                    }
                    catch (Autodesk.Revit.Exceptions.ArgumentException)
                    {
                    }
                }
                catch
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(StringTable.bwk(-1962634685));
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Collects solids from the element's geometry, including non-visible objects, and looks
        /// one level into nested instances. A top-level solid needs faces, edges and positive
        /// volume. A nested solid only needs faces and edges, and is taken only when the instance
        /// is element geometry with a conformal transform.
        /// </summary>
        public static List<Solid> GetSolids(Element element)
        {
            List<Solid> solids = new List<Solid>();
            GeometryElement geometry = element.get_Geometry(new Options() { IncludeNonVisibleObjects = true });
            if (geometry != null)
            {
                foreach (GeometryObject geometryObject in geometry)
                {
                    Solid solid = geometryObject as Solid;
                    if (solid != null && solid.Faces.Size > 0 && solid.Edges.Size > 0 && solid.Volume > 0d)
                    {
                        solids.Add(solid);
                    }
                    else
                    {
                        GeometryInstance instance = geometryObject as GeometryInstance;
                        if (instance != null)
                        {
                            GeometryElement instanceGeometry = instance.GetInstanceGeometry();
                            if (instanceGeometry != null && instance.IsElementGeometry && instance.Transform.IsConformal)
                            {
                                foreach (GeometryObject instanceObject in instanceGeometry)
                                {
                                    Solid instanceSolid = instanceObject as Solid;
                                    if (instanceSolid != null && instanceSolid.Faces.Size > 0 && instanceSolid.Edges.Size > 0)
                                    {
                                        solids.Add(instanceSolid);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return solids;
        }

        /// <summary>
        /// Each sub-region of each guide becomes a pinned region of that guide's type, created in
        /// guide order. User-defined zones get the visible line style and all others the invisible
        /// one. If any step for one sub-region fails, including a null region, the failure is
        /// logged and the loop moves on to the next sub-region.
        /// </summary>
        private static void CreateSubRegionRegions(FieldOfView fov, AxisCamera camera, Document doc, View view, List<ResolutionGuide> guides)
        {
            GraphicsStyle invisibleLineStyle = doc.GetInvisibleLineStyle();
            GraphicsStyle lineStyle = doc.GetLineStyle();
            foreach (ResolutionGuide guide in guides)
            {
                if (guide.SubRegions == null)
                {
                    continue;
                }

                foreach (List<XYZ> subRegion in guide.SubRegions)
                {
                    try
                    {
                        FilledRegion region = CreateFilledRegion(doc, view, subRegion, guide.FilledRegionType);
                        region.Pinned = true;
                        if (guide.ZoneType == ResolutionGuideZoneType.UserDefined)
                        {
                            region.SetLineStyle(lineStyle);
                        }
                        else
                        {
                            region.SetLineStyle(invisibleLineStyle);
                        }

                        TagRegionWithIds(region, fov, camera);
                    }
                    catch (Exception ex)
                    {
                        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(StringTable.bwk(-1962634713) + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Produces one loop list per sub-region, in guide order, and leaves out behind-window
        /// guides. A sub-region whose conversion throws is logged and skipped, so the list can be
        /// shorter than the number of sub-regions.
        /// </summary>
        private static void CreateProfileLoops(AxisCamera camera, Document doc, View view, List<ResolutionGuide> guides, out List<IList<CurveLoop>> profileLoops)
        {
            doc.GetInvisibleLineStyle();
            doc.GetLineStyle();
            profileLoops = new List<IList<CurveLoop>>();
            foreach (ResolutionGuide guide in guides)
            {
                if (guide.SubRegions == null)
                {
                    continue;
                }

                foreach (List<XYZ> subRegion in guide.SubRegions)
                {
                    try
                    {
                        if (guide.ZoneType != ResolutionGuideZoneType.BehindWindow)
                        {
                            IList<CurveLoop> loops = CreateProfileLoopsFromRegions(doc, subRegion, guide.FilledRegionType);
                            profileLoops.Add(loops);
                        }
                    }
                    catch (Exception ex)
                    {
                        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(StringTable.bwk(-1962634713) + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Only panoramic cameras are affected. If no dead-zone guide exists, Remove receives null
        /// and the list is left unchanged. Exceptions are logged rather than rethrown.
        /// </summary>
        private static void RemoveDeadZoneGuide(FieldOfView fov, AxisCamera camera, List<ResolutionGuide> guides, ResolutionGuide maxGuide)
        {
            try
            {
                if (!camera.Panoramic)
                {
                    return;
                }

                ResolutionGuide deadZoneGuide = fov.ResolutionGuides.Where(guide => guide.ZoneType == ResolutionGuideZoneType.DeadZone).FirstOrDefault();
                if (maxGuide != null)
                {
                    guides.Remove(deadZoneGuide);
                }
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(StringTable.bwk(-1962634742) + ex.Message);
            }
        }
    }
}
