/*
 * Turns a camera's field of view into Revit view annotation, and sorts what the view rays hit.
 * UpdateNearestDistances records which kind of element a ray reached into three running
 * nearest-distance values. DrawTest and CreateCameraRegionsFOVv2 both place the eye at a working
 * height and flatten the forward vector. They sweep the angle span through helpers that fill point
 * lists, then turn those lists into closed outlines. The point-to-outline builders share one
 * pattern: chain consecutive points into bound lines, then close back to the first point. Each
 * filled region is pinned, given an invisible edge style and tagged with the camera and
 * field-of-view ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using DevExpress.XtraEditors;
using log4net;
using System.Reflection;
using PelteDex.Classes.RevitExtensions;
using View = Autodesk.Revit.DB.View;

namespace PelteDex.FenbeVos.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Updates up to three running minima from one ray hit; a value of NaN means no hit has
        /// been recorded yet, so the first qualifying hit always wins. The first is for obstacles
        /// found through FindObstacle, the second for curtain walls and sub-zone hits, and the
        /// third for the first surface on the field-of-view instance itself whose graphics style
        /// name starts with "Obstacle". One hit can update several minima, because the DirectShape,
        /// wall and sub-zone checks below are independent rather than exclusive.
        /// </summary>
        private static void UpdateNearestDistances(FieldOfView fov, ref double minimumProximity, ref double minimumProximity2, ref double minimumProximity3, ref bool found, ReferenceWithContext reference, Reference r, Element e, bool toWall)
        {
           if (r.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE && !toWall)
           {
               var go = e.GetGeometryObjectFromReference(r);
               var gs = e.Document.GetElement(go.GraphicsStyleId) as GraphicsStyle;

               // Integer ids are compared, so only geometry belonging to this field of view's own
               // family instance is matched.
               if (gs != null && e.Id.IntegerValue == fov.FamilyInstance.Id.IntegerValue)
               {
                   // Because found latches, the third minimum keeps the first matching surface in
                   // call order, not the nearest one.
                   if (gs.Name.StartsWith("Obstacle") && !found)
                   {
                       minimumProximity3 = reference.Proximity;
                       found = true;
                   }
               }
            }

           // A DirectShape is not a Wall, so it passes the FindObstacle test here and again in the
           // non-wall branch below; the second test can only lower the same minimum.
           var ds = e as DirectShape;

           if (ds != null)
            {

                bool resout = FindObstacle(fov, e, r);

                if (resout)
                {
                    if (double.IsNaN(minimumProximity) || reference.Proximity < minimumProximity)
                    {
                        minimumProximity = reference.Proximity;
                    }

                }

            }

            var wall = e as Wall;
            if (wall == null)
            {

                bool res = FindObstacle(fov, e, r);

                if (res)
                {
                    if (double.IsNaN(minimumProximity) || reference.Proximity < minimumProximity)
                    {
                        minimumProximity = reference.Proximity;
                    }
                }
            }
            else
            {
                // A wall without a curtain grid counts as a solid obstacle only if FindObstacle
                // accepts it. A curtain wall skips that test and goes straight into the second
                // minimum.
                if (wall.CurtainGrid == null)
                {

                    bool res = FindObstacle(fov, e, r);

                    if (res)
                    {
                        if (double.IsNaN(minimumProximity) || reference.Proximity < minimumProximity)
                        {
                            minimumProximity = reference.Proximity;
                        }
                    }

                }
                else
                {
                    if (double.IsNaN(minimumProximity2) || reference.Proximity < minimumProximity2)
                    {
                        minimumProximity2 = reference.Proximity;
                    }
                }
            }

            // Sub-zone hits share the second minimum with curtain walls, so that value is the
            // nearest of either kind.
            if (e != null)
            {
                    var closestInZone = isSubZone(fov, e,r);

                    if (closestInZone)
                    {
                        if (double.IsNaN(minimumProximity2) || reference.Proximity < minimumProximity2)
                        {
                            minimumProximity2 = reference.Proximity;
                        }

                    }
            }
        }
        
        /// <summary>
        /// Builds detail lines in the plan view from the point chain, each pushed through PushDown.
        /// A closing edge from the last point back to the first is added only when at least three
        /// segments already exist, so four or more points are needed. For example, 3 points give 2
        /// open segments, while 4 points give 3 segments plus the closing one, 4 in all.
        /// </summary>
        public static DetailCurveArray CreateDetailCurveArray(Document doc, View planview, List<XYZ> points)
        {
            XYZ pointpre;
            CurveArray curveArray = new CurveArray();

            pointpre = null;
            XYZ pointFirst = null;

            // The first point seeds both the loop start and the previous point, so it produces no
            // segment by itself.
            foreach (var point in points)
            {
                if (pointFirst == null)
                {
                    pointFirst = point;
                }

                if (pointpre == null)
                {
                    pointpre = point;
                }
                else
                {
                    Line Edge = Line.CreateBound(PushDown(pointpre), PushDown(point));
                    curveArray.Append(Edge);
                    pointpre = point;
                }
            }

            if (curveArray.Size > 2)
            {
                Line Edge = Line.CreateBound(PushDown(pointFirst), PushDown(pointpre));
                curveArray.Append(Edge);
            }

            DetailCurveArray retarr = doc.Create.NewDetailCurveArray(planview, curveArray);               

            return retarr;
        }

        /// <summary>
        /// Creates one filled region of the given type in the view from a single closed loop
        /// through the points in order. Unlike CreateDetailCurveArray, the closing edge is always
        /// added. The loop therefore needs at least three distinct, non-collinear points, with no
        /// repeated consecutive points, for Revit to accept it as a closed profile.
        /// </summary>
        public static FilledRegion CreateFilledRegion(Document doc, View planview, List<XYZ> points, FilledRegionType regionType)
        {
            XYZ pointpre;
            CurveLoop profileLoop;

            IList<CurveLoop> profileLoops = new System.Collections.Generic.List<CurveLoop>();
            profileLoop = new CurveLoop();

            pointpre = null;

            foreach (var point in points)
            {
                if (pointpre == null)
                {
                    pointpre = point;
                }
                else
                {
                    Line Edge = Line.CreateBound(PushDown(pointpre), PushDown(point));
                    profileLoop.Append(Edge);
                    pointpre = point;
                }

            }

            // Closes the loop from the last point back to points.First(); without this edge the
            // CurveLoop would be open and FilledRegion.Create would reject it.
            Line Edgeb = Line.CreateBound(PushDown(pointpre), PushDown(points.First()));
            profileLoop.Append(Edgeb);
            profileLoops.Add(profileLoop);

            FilledRegion retfr = FilledRegion.Create(doc, regionType.Id, planview.Id, profileLoops);

            return retfr;
        }

        /// <summary>
        /// Builds the same single closed loop as CreateFilledRegion but only returns it, without
        /// creating an element. The document and region type arguments are not read.
        /// </summary>
        public static IList<CurveLoop> CreateProfileLoopsFromRegions(Document doc, List<XYZ> points, FilledRegionType regionType)
        {
            XYZ pointpre;
            CurveLoop profileLoop;

            IList<CurveLoop> profileLoops = new System.Collections.Generic.List<CurveLoop>();
            profileLoop = new CurveLoop();

            pointpre = null;

            foreach (var point in points)
            {
                if (pointpre == null)
                {
                    pointpre = point;
                }
                else
                {
                    Line Edge = Line.CreateBound(PushDown(pointpre), PushDown(point));
                    profileLoop.Append(Edge);
                    pointpre = point;
                }

            }

            Line Edgeb = Line.CreateBound(PushDown(pointpre), PushDown(points.First()));
            profileLoop.Append(Edgeb);
            profileLoops.Add(profileLoop);

            return profileLoops;
        }

        /// <summary>
        /// Sweeps a field of view at the plan's cut height and draws its regions, returning at once
        /// when no plan view is given. Any exception is shown in a message box instead of being
        /// passed on to the caller.
        /// </summary>
        public static void DrawTest(FieldOfView fov, FenbeVo cam, Document doc, View planview, View3D view3D, XYZ eye, XYZ forward, double fovMaxAngle, double fovDistance, double IntervalDegrees, double ClosenessToLineToBeRemoved)
        {

            XYZ repEye;
            XYZ repForward;

            double nd;

                try
                {
                if (planview == null)
                {
                    return;
                }
                    double planH = planview.GetCutHeight();

                    nd = planH;

                    // The eye is moved to the plan cut height and forward is flattened to z = 0,
                    // so the sweep runs in a horizontal plane.
                    repEye = new XYZ(eye.X, eye.Y, nd);
                    repForward = new XYZ(forward.X, forward.Y, 0);

                    // The span is split evenly about forward, for example a span of 90 gives -45
                    // to 45. The interval is IntervalDegrees converted to radians and then
                    // adjusted against the span by GetNiceIntervalRadians.
                    double left = -fovMaxAngle / 2;
                    double right = fovMaxAngle / 2;
                    double interval = GetNiceIntervalRadians(IntervalDegrees * 2 * Math.PI / 360, fovMaxAngle);

                    var distinctlines = new List<XYZ>();
                    var surfaceList = new List<List<XYZ>>();
                    var projpoints = new List<XYZ>();

                    // Debugritning fills the three empty lists passed in, so they must be created
                    // before this call and read only after it.
                    Debugritning(fov, cam, doc, view3D, fovDistance, repEye, repForward, left, right, interval, distinctlines, surfaceList, projpoints, ClosenessToLineToBeRemoved);

                    // The eye is added as the apex of the fan before cleanup, so the closed
                    // outline returns to the camera position.
                    distinctlines.Add(repEye);

                    distinctlines = ClenupPointsList(doc, distinctlines, ClosenessToLineToBeRemoved);

                    projpoints.Add(repEye);

                    // The projected list is cleaned only when it has more than two points counting
                    // the eye; shorter lists pass through unchanged.
                    if (projpoints.Count > 2)
                    {
                        projpoints = ClenupPointsList(doc, projpoints,ClosenessToLineToBeRemoved);
                    }

                    CreateFovRegions(fov, cam, doc, planview, distinctlines, surfaceList, projpoints);

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }

        }

        /// <summary>
        /// Makes or updates three region types, then creates up to three groups of regions: the
        /// background outline, one region per surface outline, and the projected outline.
        /// </summary>
        private static void CreateFovRegions(FieldOfView fov, FenbeVo cam, Document doc, View planview, List<XYZ> background, List<List<XYZ>> surfaces, List<XYZ> projpoints)
        {
            var regionTypes = doc.GetElements<FilledRegionType>();

            var patterns = doc.GetFillPatterns();

            // Picks the first fill pattern that has no fill grids; it is null when the document
            // has none.
            var pattern = patterns.Where(id => id.FillPattern.GetFillGrids().Count == 0).FirstOrDefault();

            FilledRegionType fr = null;
            FilledRegionType frbg = null;
            FilledRegionType frohbg = null;

            try
            {
                // Each type is named after its zone enum value and given a fixed colour; the
                // OutsideBehind type gets no pattern.
                fr = CreateChangeRegion(pattern, doc, regionTypes, ResolutionGuideZoneType.Max.ToString(), new Color(196, 59, 59), true);
                frbg = CreateChangeRegion(pattern, doc, regionTypes, ResolutionGuideZoneType.Background.ToString(), new Color(153,235, 255), true);
                frohbg = CreateChangeRegion(null, doc, regionTypes, ResolutionGuideZoneType.OutsideBehind.ToString(), new Color(153, 235, 255), true);
            }
            catch (Exception ex)
            {
                // A failure while setting up the types is only logged, so any type not yet
                // assigned stays null when the regions are created.
                var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(ex.Message??string.Empty);
            }

            var linestyle = doc.GetInvisibleLineStyle();

            // No regions are created at all when the document has no invisible line style.
            if (linestyle != null)
            {
                CreateFilledRegionFromPoints(fov, cam, doc, planview, background, frbg, linestyle);
                CreateRegionsFromLoops(fov, cam, doc, planview, surfaces, frohbg, linestyle);
                CreateRegionIfValid(fov, cam, doc, planview, projpoints, fr, linestyle);
            }
            
        }

        /// <summary>
        /// Creates one pinned filled region per point list, all of the same type, with invisible
        /// edges and the owner comment.
        /// </summary>
        private static void CreateRegionsFromLoops(FieldOfView fov, FenbeVo cam, Document doc, View planview, List<List<XYZ>> surfaces, FilledRegionType frohbg, GraphicsStyle linestyle)
        {
            foreach (var surface in surfaces)
            {
                var outerBoundProjPoints = surface;

                var outerBoundsFilledRegion = CreateFilledRegion(doc, planview, outerBoundProjPoints, frohbg);

                if (outerBoundsFilledRegion != null)
                {
                    outerBoundsFilledRegion.Pinned = true;
                    outerBoundsFilledRegion.SetLineStyle(linestyle);
                    SetRegionComment(outerBoundsFilledRegion, fov, cam);
                }

            }
        }

        private static void CreateFilledRegionFromPoints(FieldOfView fov, FenbeVo cam, Document doc, View planview, List<XYZ> background, FilledRegionType frbg, GraphicsStyle linestyle)
        {
            var backgroundfr = CreateFilledRegion(doc, planview, background, frbg);

            if (backgroundfr != null)
            {
                backgroundfr.Pinned = true;
                backgroundfr.SetLineStyle(linestyle);
                SetRegionComment(backgroundfr, fov, cam);
            }
        }

        /// <summary>
        /// Needs more than two points, since fewer cannot form a closed region.
        /// </summary>
        private static void CreateRegionIfValid(FieldOfView fov, FenbeVo cam, Document doc, View planview, List<XYZ> projpoints, FilledRegionType fr, GraphicsStyle linestyle)
        {

            if (projpoints.Count > 2)
            {
                var filledRegion = CreateFilledRegion(doc, planview, projpoints, fr);

                if (filledRegion != null)
                {
                    filledRegion.Pinned = true;
                    filledRegion.SetLineStyle(linestyle);
                    SetRegionComment(filledRegion, fov, cam);
                }

            }
        }

        /// <summary>
        /// Writes the camera instance id, then the field-of-view instance id, into the region
        /// comment; ids 12 and 34 give "Owner:(12,34".
        /// </summary>
        private static void SetRegionComment(FilledRegion region, FieldOfView fov, FenbeVo cam)
        {
            region.SetComment($"Owner:({cam.FamilyInstance.Id.IntegerValue},{fov.FamilyInstance.Id.IntegerValue}");
        }

        /// <summary>
        /// Builds the resolution-guide regions for one field of view, either as plan filled regions
        /// or as 3D objects. The out value is set to null at the start and is not assigned again in
        /// this method. Exceptions are shown in a message box.
        /// </summary>
        public static void CreateCameraRegionsFOVv2(FieldOfView fov, FenbeVo cam, Document doc, View activeView, View3D view3D, bool run3d, out DirectShape ds)
        {
            ds = null;

            try
            {
                double height = 0.0;

                // With no active view nothing is built and the out value stays null.
                if (activeView == null)
                {
                    return;
                    
                }

                var plan = activeView as ViewPlan;

                // In a plan view the sweep runs at the cut height. Otherwise it runs at the camera
                // origin's Z minus its offset plus 4 when run3d is set, for example 10 - 3 + 4 =
                // 11, and at 0 when run3d is not set.
                if (plan != null)
                {
                    double planH = activeView.GetCutHeight();

                    height = planH;
                }
                else
                {
                    if (run3d)
                    {
                        var offset = cam.Offset;
                    
                        var camIns = cam.FamilyInstance;

                        var camHeight = camIns.GetTotalTransform().Origin.Z;

                        height = camHeight-offset+4;
                    }
                }

                XYZ repEye = new XYZ(fov.Eye.X, fov.Eye.Y, height);

                XYZ repForward = new XYZ(fov.Forward.X, fov.Forward.Y, 0);

                double fovdegrees = 0;

                // A nonzero horizontal angle is doubled to get the full span; otherwise the
                // owner's MaxAngle is used as the span directly.
                if (fov.FOVHorisontalAngle != 0)
                {
                    fovdegrees = fov.FOVHorisontalAngle * 2d;

                }
                else
                {
                    fovdegrees = fov.Owner.MaxAngle;
                }

                double left = -fovdegrees / 2;
                double right = fovdegrees / 2;
                // The sweep step starts at a quarter degree converted to radians and is adjusted
                // against the span by GetNiceIntervalRadians.
                double interval = GetNiceIntervalRadians(0.25 * 2 * Math.PI / 360, fovdegrees);

                CollectRegions(fov, cam, doc, view3D, repEye, repForward, left, right, interval);

                var regionTypes = doc.GetElements<FilledRegionType>();

                var regionPatterns = doc.GetElements<FillPatternElement>();

                var patterns = doc.GetFillPatterns();

                // The solid pattern is the first one with IsSolidFill. The clear pattern falls
                // back in this order: no fill grids, then any drafting pattern, then id -1, and
                // finally the solid pattern itself.
                var pattern = patterns.Where(id => id.FillPattern.IsSolidFill).FirstOrDefault();

                var patternClear = patterns.Where(id => id.FillPattern.GetFillGrids().Count == 0).FirstOrDefault();

                if (patternClear == null)
                {
                    patternClear = patterns.Where(id => id.Pattern.Target == FillPatternTarget.Drafting).FirstOrDefault();
                }

                if (patternClear == null)
                {
                    patternClear = patterns.Where(id => id.Id.IntegerValue == -1).FirstOrDefault();
                }

                if (patternClear == null)
                {
                    patternClear = pattern;
                }
                
                var resolutionGuidesInOrder = fov.VisibleResolutionGuidesInDrawOrder;

                // Reverses the draw order in place, so the FirstOrDefault lookups below find each
                // zone type's entry from the end of the original order.
                resolutionGuidesInOrder.Reverse();

                var userMaxResolutionGuide = resolutionGuidesInOrder.Where(a => a.ZoneType == ResolutionGuideZoneType.UserDefined).FirstOrDefault();

                var largestResolutionGuide = resolutionGuidesInOrder.Where(a => a.ZoneType == ResolutionGuideZoneType.Max).FirstOrDefault();

                var BehindWindow = resolutionGuidesInOrder.Where(a => a.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();

                // When no visible BehindWindow guide exists, an OutsideBehind guide is taken from
                // all guides, visible or not, and appended to the list.
                if (BehindWindow==null)
                {
                    BehindWindow = fov.ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.OutsideBehind).FirstOrDefault();
                    if (BehindWindow!=null)
                    {
                        resolutionGuidesInOrder.Add(BehindWindow);
                    }
                }

                // Update the draworder
                // The biggest guide should be put to last and to first
                if (userMaxResolutionGuide!=null)
                {
                    // The user-defined guide is moved to the end after any OutsideBehind guide has
                    // been appended, so it always ends up last.
                    resolutionGuidesInOrder.Remove(userMaxResolutionGuide);
                    resolutionGuidesInOrder.Add(userMaxResolutionGuide);
                }

                if (largestResolutionGuide != null)
                {
                    // The Max guide is moved to index 0 after the user-defined move, so it is
                    // first even when both exist.
                    resolutionGuidesInOrder.Remove(largestResolutionGuide);

                    resolutionGuidesInOrder.Insert(0, largestResolutionGuide);
                }

                CreateRegions(fov, cam, resolutionGuidesInOrder, largestResolutionGuide);

                // Region types are prepared from the reordered list, so their order follows the
                // draw order set above.
                CreateRegionTypes(doc, regionTypes, pattern, patternClear, resolutionGuidesInOrder);

                List<IList<CurveLoop>> regionLoops = new System.Collections.Generic.List<IList<CurveLoop>>();

                var fi = activeView as ViewPlan;
                // Filled regions are used only for a plan view when run3d is off. Every other
                // view, or run3d on, takes the 3D path, which uses the unreordered
                // VisibleResolutionGuidesInOrder list.
                if (fi!=null && !run3d)
                {
                    SetRegions(fov, cam, doc, activeView, resolutionGuidesInOrder);

                }
                else
                {
                    var plummyList = fov.VisibleResolutionGuidesInOrder;

                    Create3Dobjects(cam, doc, activeView, plummyList, out regionLoops);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Collects solids from the element's geometry, including non-visible objects. Top-level
        /// solids must have faces, edges and a positive volume. Solids inside a geometry instance
        /// need only faces and edges. Only one level of instance is opened, and only when it is
        /// element geometry with a conformal transform.
        /// </summary>
        public static List<Solid> GetSolids(Element element)
        {
            List<Solid> soldids = new List<Solid>();

            Solid volumeSolid;
            GeometryInstance instance;
            Solid solid;

            GeometryElement geomElement = element.get_Geometry(new Options()
            {
                IncludeNonVisibleObjects = true
            });

            var geomObj = geomElement as IEnumerable<GeometryObject>;
            if (geomObj != null)
            {
                foreach (var geom in geomObj)
                {
                    volumeSolid = geom as Solid;
                    if (volumeSolid != null && volumeSolid.Faces.Size > 0 && volumeSolid.Edges.Size > 0 && volumeSolid.Volume > 0)
                    {
                        soldids.Add(volumeSolid);
                        continue;
                    }

                    instance = geom as GeometryInstance;
                    if (instance != null)
                    {
                        // GetInstanceGeometry returns the symbol geometry already placed by the
                        // instance transform, so the solids come back in model coordinates.
                        var instanceGeometry = instance.GetInstanceGeometry();
                        if (instanceGeometry != null && instance.IsElementGeometry && instance.Transform.IsConformal)
                        {
                            foreach (var instGeomObj in instanceGeometry)
                            {
                                solid = instGeomObj as Solid;
                                if (solid != null && solid.Faces.Size > 0 && solid.Edges.Size > 0)
                                {
                                    soldids.Add(solid);
                                }
                            }
                        }
                    }
                }
            }

            return soldids;
        }


    }
}
