/*
 * Turns one field of view's sight rays into plan-view coverage regions in Revit and draws them as
 * filled regions. For each ray, UpdateResolutionGuides works out how far the ray reaches at the
 * view's cut plane. It lets UpdateNearestObstacle shorten that reach to the nearest blocking hit
 * and record the nearest curtain-wall or sub-zone hit. It then appends near and far vertices to
 * each resolution guide's open region and to the behind-window zone, or closes those regions when
 * the ray leaves no gap. Point lists become closed outlines through CreateFilledRegion,
 * CreateProfileLoopsFromRegions or CreateDetailCurveArray, which replace runs of slight bends with
 * arcs. DrawTest and DrawRegions drive a debug drawing from points collected by Debugritning,
 * using named FilledRegionTypes and the invisible line style.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using Color = Autodesk.Revit.DB.Color;

namespace PelteDex.FenbeVos.Functions;

public static partial class HelperFunctions
{
    /// <summary>
    /// Handles one ray, where parameter 0 of line is the field-of-view origin, together with the
    /// references that ray hit. It reshapes line through MakeBound, so callers should not rely on
    /// its bounds afterwards. Vertices are appended once per call, so each region's near and far
    /// edges follow the order in which rays are passed in.
    /// </summary>
    private static void UpdateResolutionGuides(Document doc, FieldOfView fov, Line line, IList<ReferenceWithContext> references,
        bool badAngle)
    {
        // This is null when the active view is not a plan. The non-plan path then uses raw guide
        // distances and forces the near edge to 0.
        var planview = doc.ActiveView as ViewPlan;

        var forward = new XYZ(fov.Forward.X, fov.Forward.Y, 0);
        var loc = fov.FamilyInstance.Location as LocationPoint;

        var maxDistance = 0.0;
        var closestValue = double.NaN;
        var isIntersecting = false;

        if (planview is not null)
        {
            var originalHeight = loc.Point.Z;
            var level = planview.GetCutHeight();
            var FOVDistance2 = fov.ResolutionGuideDistanceMax;

            var h1 = originalHeight - level;
            // l1 = D - sqrt(D² - h²), so yRef = sqrt(D² - h²). That is the horizontal reach at the
            // cut plane of a slant range D from a point h above it: D = 10 and h = 6 give 8.
            var l1 = FOVDistance2 - Math.Sqrt(Math.Pow(FOVDistance2, 2) - Math.Pow(h1, 2));

            var yRef = FOVDistance2 - l1;
            maxDistance = yRef;
        }
        else
        {
            maxDistance = fov.ResolutionGuideDistanceMax;
        }

        // The tilted ray direction is intersected with the cut plane to get the near-edge
        // distance. That distance is used below as the dead zone's far distance and as each
        // guide's near bound.
        var dir1 = TiltedViewDirection(fov, new XYZ(line.Direction.X, line.Direction.Y, line.Direction.Z).Normalize());
        var distancetogroundPlaneCenter = 0.0;
        if (planview is not null)
        {
            distancetogroundPlaneCenter = DistanceToCutPlane(loc.Point, dir1.Normalize(),
                planview.GetCutHeight());
            // bb is the horizontal angle between this ray and the flattened forward axis. sqrt(d²
            // + (tan(bb)·d)²) equals d / cos(bb): d = 3 at bb = 60° gives 6.
            var bb = new XYZ(dir1.X, dir1.Y, 0).AngleTo(forward);
            var deadZoneFar = Math.Tan(bb) * distancetogroundPlaneCenter;
            distancetogroundPlaneCenter =
                Math.Sqrt(distancetogroundPlaneCenter * distancetogroundPlaneCenter + deadZoneFar * deadZoneFar);
        }
        else
        {
            // badAngle is a by-value parameter, so this only forces the near edge to 0 within this
            // call.
            badAngle = true;
        }

        try
        {
            // The order of references does not change the distances, because UpdateNearestObstacle
            // only ever lowers maxDistance and closestValue.
            foreach (var refer in references)
            {
                var r = refer.GetReference();
                
                var ele = doc.GetElement(r.ElementId);

                if (ele is null)
                    continue;

                // A hit on a linked model is resolved to the element inside the link document
                // through LinkedElementId. insideOtherFile = true skips the own-family surface
                // check.
                if (ele is RevitLinkInstance rinst)
                {
                    var link = rinst.GetLinkDocument();

                    var lele = link.GetElement(r.LinkedElementId);

                    if (lele is null)
                        continue;
                    UpdateNearestObstacle(fov, ref maxDistance, ref closestValue, ref isIntersecting, refer, r, lele, true);
                }

                else
                {
                    UpdateNearestObstacle(fov, ref maxDistance, ref closestValue, ref isIntersecting, refer, r, ele);
                }
            }

            // This is the reach after blocking hits but before curtain-wall and sub-zone hits
            // lower it. It is kept for the behind-window zone.
            var intersectionDistance = maxDistance;

            // Every ray overwrites this value, so the dead zone keeps the value from the last ray
            // processed.
            fov.DeadZone.FarDistance = distancetogroundPlaneCenter;

            // A NaN closestValue, or one at or beyond the reach, leaves maxDistance as it is.
            // Example: maxDistance 12 and closestValue 7 make every guide stop at 7.
            if (!(double.IsNaN(closestValue) || closestValue >= maxDistance)) maxDistance = closestValue;

            // Each guide has its own try block, so an exception in one guide is logged and the
            // remaining guides still get their vertices.
            foreach (var resolutionGuide in fov.VisibleResolutionGuidesInOrder)
                try
                {
                    var FOVDistance = 0.0;
                    if (planview is not null)
                    {
                        // In a plan, the guide's slant far distance is reduced to its horizontal
                        // reach at the cut plane, with the same formula used for maxDistance.
                        FOVDistance = ComputeZoneDistance(doc, loc, resolutionGuide);
                    }
                    else
                    {
                        FOVDistance = resolutionGuide.FarDistance;
                    }

                    // A dead-zone guide ends where the ray meets the cut plane and starts at 0
                    // (see below).
                    if (resolutionGuide.ZoneType == ResolutionGuideZoneType.DeadZone)
                    {
                        FOVDistance = distancetogroundPlaneCenter;
                    }

                    // distance is the near edge: the cut-plane distance for normal guides, or 0
                    // (the ray origin) for the dead zone itself, when that distance is NaN, or
                    // when badAngle is set.
                    var distance = distancetogroundPlaneCenter;
                    if (double.IsNaN(distancetogroundPlaneCenter) ||
                        resolutionGuide.ZoneType == ResolutionGuideZoneType.DeadZone || badAngle) distance = 0;

                    if (resolutionGuide.CurrentRegionFar == null)
                        resolutionGuide.CurrentRegionFar = new List<XYZ>();

                    if (resolutionGuide.CurrentRegionNear == null)
                        resolutionGuide.CurrentRegionNear = new List<XYZ>();

                    XYZ? farVertex = null;

                    // A zero far distance, or one inside the near edge, gives this guide no area
                    // on this ray. The guide's region stays open and receives nothing.
                    if (FOVDistance == 0) continue;

                    if (FOVDistance <= distance) continue;

                    // The guide ends before any obstacle, so its far vertex lies at its own
                    // distance. Lengths at or below ShortCurveTolerance are skipped to keep bound
                    // curves above Revit's short-curve limit.
                    if (FOVDistance <= maxDistance)
                    {
                        if (Math.Abs(FOVDistance) > doc.Application.ShortCurveTolerance)
                        {
                            line.MakeBound(0, FOVDistance);
                            farVertex = line.GetEndPoint(1);
                            resolutionGuide.CurrentRegionFar.Add(farVertex);
                        }
                    }

                    // A visible stretch exists only when the near edge lies before the reach.
                    // Example: distance 3, maxDistance 7 and guide distance 10 set no far vertex
                    // above, so the far vertex is placed at 7 here.
                    if (distance < maxDistance)
                    {
                        if (farVertex == null && Math.Abs(maxDistance) > doc.Application.ShortCurveTolerance)
                        {
                            line.MakeBound(0, maxDistance);
                            farVertex = line.GetEndPoint(1);
                            resolutionGuide.CurrentRegionFar.Add(farVertex);
                        }

                        // Parameter 0 is the ray origin, since every MakeBound here starts at 0. A
                        // positive near edge moves the near vertex out to that distance.
                        var nearVertex = line.GetEndPoint(0);
                        if (distance > 0)
                            if (Math.Abs(distance) > doc.Application.ShortCurveTolerance)
                            {
                                line.MakeBound(0, distance);
                                nearVertex = line.GetEndPoint(1);
                            }

                        // A near vertex that nearly equals the previous one is not added, so
                        // repeated origins when distance is 0 collapse to one point. Far vertices
                        // are always appended.
                        if (resolutionGuide?.CurrentRegionNear?.Count() == 0)
                            resolutionGuide.CurrentRegionNear.Add(nearVertex);
                        else if (!resolutionGuide?.CurrentRegionNear?.Last()?.IsAlmostEqualTo(nearVertex) ?? false)
                            resolutionGuide.CurrentRegionNear.Add(nearVertex);
                    }
                    else
                    {
                        // The near edge is at or beyond the reach, which means the ray is blocked
                        // inside the near zone. CloseCurrentRegion ends this guide's current
                        // region.
                        resolutionGuide.CloseCurrentRegion(doc);
                    }
                }
                catch (Exception e)
                {
                    var logger =
                        log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error(e.Message ?? string.Empty);
                }

            try
            {
                if (fov.BehindWindowZone.CurrentRegionFar == null)
                    fov.BehindWindowZone.CurrentRegionFar = new List<XYZ>();

                if (fov.BehindWindowZone.CurrentRegionNear == null)
                    fov.BehindWindowZone.CurrentRegionNear = new List<XYZ>();

                // The behind-window zone spans from closestValue out to intersectionDistance. It
                // does so only when that hit lies inside both the overall guide range and the
                // reach. A gap within ShortCurveTolerance closes the region instead of adding a
                // degenerate pair. Example: 5 and 9 add one point at 5 and one at 9.
                if (!double.IsNaN(closestValue) && closestValue < fov.ResolutionGuideDistanceMax &&
                    closestValue < intersectionDistance)
                    if (Math.Abs(intersectionDistance - closestValue) <= doc.Application.ShortCurveTolerance)
                    {
                        fov.BehindWindowZone.CloseCurrentRegion(doc);
                    }
                    else
                    {
                        // After this call, end 0 is the near point and end 1 is the far point of
                        // the stretch.
                        line.MakeBound(closestValue, intersectionDistance);
                        fov.BehindWindowZone.CurrentRegionNear.Add(line.GetEndPoint(0));
                        fov.BehindWindowZone.CurrentRegionFar.Add(line.GetEndPoint(1));
                    }
                else
                    fov.BehindWindowZone.CloseCurrentRegion(doc);
            }
            catch (Exception e)
            {
                var logger =
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error("Calculate Zone behind window: " + e.Message);
            }
        }
        catch (Exception e)
        {
            // Failures outside the per-guide loop stop processing of this ray after logging. No
            // exception reaches the caller.
            var logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error("Calculate Zone global: " + e.Message);
        }
    }

    /// <summary>
    /// Returns sqrt(F² - h²), where F is the guide's FarDistance and h is the element's height
    /// above the active view's cut height. F = 5 and h = 3 give 4. When |h| exceeds F the square
    /// root is of a negative number and the result is NaN.
    /// </summary>
    private static double ComputeZoneDistance(Document doc, LocationPoint loc, ResolutionGuide resolutionGuide)
    {
        var elementHeight = loc.Point.Z;
        var height = doc.ActiveView.GetCutHeight();

        var FOVDistance2 = resolutionGuide.FarDistance;
        var h1 = elementHeight - height;
        var l1 = FOVDistance2 - Math.Sqrt(Math.Pow(FOVDistance2, 2) - Math.Pow(h1, 2));

        var FOVDistance = FOVDistance2 - l1;

        return FOVDistance;
    }

    /// <summary>
    /// Classifies one hit by its proximity along the ray and only ever lowers the ref values.
    /// fardist takes the nearest hit that FindObstacle accepts. closestVal takes the nearest
    /// curtain-wall hit or hit that isSubZone accepts. NaN in either means no such hit yet.
    /// </summary>
    private static void UpdateNearestObstacle(FieldOfView fov, ref double fardist, ref double closestVal, ref bool isIntersecting,
        ReferenceWithContext refob, Reference referencePointElement, Element ele,
        bool insideOtherFile = false)
    {
        // Sets isIntersecting when a host-document surface of the field of view's own family
        // instance has a graphics style whose name starts with "200.". Once set, it stays true.
        if (referencePointElement.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE &&
            !insideOtherFile)
        {
            var geomobj = ele.GetGeometryObjectFromReference(referencePointElement);
            var linestyle = ele.Document.GetElement(geomobj.GraphicsStyleId) as GraphicsStyle;

            if (linestyle is not null)
                if (ele.Id.Value == fov.FamilyInstance.Id.Value)
                    if (linestyle.Name.StartsWith("200.") && !isIntersecting)
                    {
                        isIntersecting = true;
                    }
        }

        // Kolla om transparant
        if (ele is DirectShape ds)
        {
            var transparentWindow = FindObstacle(fov, ele, referencePointElement);
            if (transparentWindow)
                if (double.IsNaN(fardist) || refob.Proximity < fardist)
                    fardist = refob.Proximity;
        }

        // Non-wall elements and walls without a curtain grid go through FindObstacle. Curtain
        // walls never shorten fardist and update closestVal instead.
        var wall = ele as Wall;
        if (wall is null)
        {
            var transparentWindow = FindObstacle(fov, ele, referencePointElement);
            if (transparentWindow)
                if (double.IsNaN(fardist) || refob.Proximity < fardist)
                    fardist = refob.Proximity;
        }

        else
        {
            if (wall.CurtainGrid is null)
            {
                var transparentWindow = FindObstacle(fov, ele, referencePointElement);
                if (transparentWindow)
                    if (double.IsNaN(fardist) || refob.Proximity < fardist)
                        fardist = refob.Proximity;
            }
            else
            {
                if (double.IsNaN(closestVal) || refob.Proximity < closestVal)
                    closestVal = refob.Proximity;
            }
        }

        if (ele is not null)
            if (isSubZone(fov, ele, referencePointElement))
                if (double.IsNaN(closestVal) || refob.Proximity < closestVal)
                    closestVal = refob.Proximity;
    }


    /// <summary>
    /// Joins the points in order with PushDown lines and creates detail curves in the view. The
    /// closing line back to the first point is added only when there are more than two segments.
    /// Three points give an open two-line path; four points give a closed four-line loop.
    /// </summary>
    public static DetailCurveArray CreateDetailCurveArray(Document doc, View planview, List<XYZ> points)
    {
        var profileloop = new CurveArray();

        XYZ start = null;
        XYZ first = null;
        foreach (var point in points)
        {
            if (first == null) first = point;

            if (start == null)
            {
                start = point;
            }
            else
            {
                var curLine = Line.CreateBound(PushDown(start), PushDown(point));
                profileloop.Append(curLine);
                start = point;
            }
        }

        if (profileloop.Size > 2)
        {
            var curLine = Line.CreateBound(PushDown(first), PushDown(start));
            profileloop.Append(curLine);
        }

        var det = doc.Create.NewDetailCurveArray(planview, profileloop);
        return det;
    }

    /// <summary>
    /// Builds one closed loop from the points in order, wrapping back to the first point, and
    /// creates a filled region of regionType in the view. FilledRegion.Create needs the resulting
    /// loop to be closed and not self-intersecting.
    /// </summary>
    public static FilledRegion CreateFilledRegion(Document doc, View planview, List<XYZ> points,
        FilledRegionType regionType)
    {
        IList<CurveLoop> profileloops = new List<CurveLoop>();
        var profileloop = new CurveLoop();
        var tempPoints = new List<XYZ>();

        XYZ start = null;
        Line curLine2 = null;
        for (var i = 0; i < points.Count; i++)
        {
            var point = points[i];
            // The modulo makes the last point's outgoing segment run back to points[0], so the
            // bend at the final vertex is also measured.
            var nextPoint = points[(i + 1) % points.Count];
            if (start == null)
            {
                start = point;
            }
            else
            {
                var curLine = Line.CreateBound(PushDown(start), PushDown(point));
                curLine2 = Line.CreateBound(PushDown(point), PushDown(nextPoint));
                var direction1run = curLine.Direction;
                var direction2run = curLine2.Direction;

                var angle = direction1run.AngleTo(direction2run);
                // A bend between 0.01 and 0.02 radians marks the vertex as part of a curve, and
                // all three points are stacked into tempPoints, repeats included. Slight bends at
                // p1 and p2 give [p0, p1, p2, p1, p2, p3].
                if (angle < 0.02000 && angle > 0.01000)
                {
                    tempPoints.Add(start);
                    tempPoints.Add(point);
                    tempPoints.Add(nextPoint);
                    start = point;
                }
                else
                {
                    // At the first bend outside the band, a pending run of three or more points
                    // becomes one arc from its first to its last point, through the middle entry
                    // (p1 in the six-point example). The arc ends at the current point, so the
                    // loop stays continuous.
                    if (tempPoints.Count >= 3)
                    {
                        var midPointIndex = tempPoints.Count / 2; // Utractar halva längden på listan för att få plats
                        var arc = Arc.Create(PushDown(tempPoints.FirstOrDefault()), PushDown(tempPoints.LastOrDefault()),
                            PushDown(tempPoints[midPointIndex]));
                        profileloop.Append(arc);
                        tempPoints.Clear(); // Töm listan
                        start = point;
                    }
                    else
                    {
                        curLine = Line.CreateBound(PushDown(start), PushDown(point));
                        profileloop.Append(curLine);
                        start = point;
                    }
                }
            }
        }

        // If a run is still pending, it ends at the wrapped point points[0], so its arc closes the
        // loop. Otherwise a straight line from the last start back to the first point closes it.
        if (tempPoints.Count >= 3)
        {
            var midPointIndex = tempPoints.Count / 2;
            var arc = Arc.Create(PushDown(tempPoints.FirstOrDefault()), PushDown(tempPoints.LastOrDefault()),
                PushDown(tempPoints[midPointIndex]));
            profileloop.Append(arc);
        }
        else
        {
            var line = Line.CreateBound(PushDown(start), PushDown(points.First()));
            profileloop.Append(line);
        }

        profileloops.Add(profileloop);

        var fr = FilledRegion.Create(doc, regionType.Id, planview.Id, profileloops);
        return fr;
    }

    /// <summary>
    /// Compares the flattened vectors p1→p2 and p4→p3. Returns true only when p1 and p2 are
    /// non-null and the angle between the two vectors is under 0.1 radians.
    /// </summary>
    private static bool AreSegmentsParallel(XYZ p1, XYZ p2, XYZ p3, XYZ p4)
    {
        if (p1 != null && p2 != null)
        {
            var start1pushdown = PushDown(p2) - PushDown(p1);
            var start2pushdown = PushDown(p3) - PushDown(p4);


            var angleBetween = start1pushdown.AngleTo(start2pushdown);
            if (angleBetween < 0.1)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the same arc-and-line loop as CreateFilledRegion and returns it instead of creating a
    /// region.
    /// </summary>
    public static IList<CurveLoop> CreateProfileLoopsFromRegions(Document doc, List<XYZ> points,
        FilledRegionType regionType)
    {
        IList<CurveLoop> profileloops = new List<CurveLoop>();
        var profileloop = new CurveLoop();
        var tempPoints = new List<XYZ>();

        XYZ start = null;
        Line curLine2 = null;
        for (var i = 0; i < points.Count; i++)
        {
            var point = points[i];
            var nextPoint = points[(i + 1) % points.Count];
            if (start == null)
            {
                start = point;
            }
            else
            {
                var curLine = Line.CreateBound(PushDown(start), PushDown(point));
                curLine2 = Line.CreateBound(PushDown(point), PushDown(nextPoint));
                var direction1run = curLine.Direction;
                var direction2run = curLine2.Direction;

                var angle = direction1run.AngleTo(direction2run);
                // The upper bound here is 0.024 instead of 0.02, so the same points can produce
                // more arcs than in CreateFilledRegion.
                if (angle < 0.024000 && angle > 0.01000)
                {
                    tempPoints.Add(start);
                    tempPoints.Add(point);
                    tempPoints.Add(nextPoint);
                    start = point;
                }
                else
                {
                    if (tempPoints.Count >= 3)
                    {
                        var midPointIndex = tempPoints.Count / 2; // Utractar halva längden på listan för att få plats
                        var arc = Arc.Create(PushDown(tempPoints.FirstOrDefault()), PushDown(tempPoints.LastOrDefault()),
                            PushDown(tempPoints[midPointIndex]));
                        profileloop.Append(arc);
                        tempPoints.Clear(); // Töm listan
                        start = point;
                    }
                    else
                    {
                        curLine = Line.CreateBound(PushDown(start), PushDown(point));
                        profileloop.Append(curLine);
                        start = point;
                    }
                }
            }
        }

        if (tempPoints.Count >= 3)
        {
            var midPointIndex = tempPoints.Count / 2;
            var arc = Arc.Create(PushDown(tempPoints.FirstOrDefault()), PushDown(tempPoints.LastOrDefault()),
                PushDown(tempPoints[midPointIndex]));
            profileloop.Append(arc);
        }
        else
        {
            var line = Line.CreateBound(PushDown(start), PushDown(points.First()));
            profileloop.Append(line);
        }

        profileloops.Add(profileloop);

        return profileloops;
    }

    /// <summary>
    /// Returns an existing FilledRegionType named newName unchanged. Otherwise it duplicates the
    /// first type in regions under that name inside a SubTransaction, which needs a transaction
    /// already open on doc. Returns null when regions is empty.
    /// </summary>
    private static FilledRegionType GetOrCreateFilledRegionType(Patterns fm, Document doc, List<FilledRegionType> regions,
        string newName, Color c, bool mask)
    {
        var defaultRegion = regions.FirstOrDefault();
        var regiomn = regions.Where(f => f.Name == newName).FirstOrDefault();
        if (regiomn is null && defaultRegion is not null)
        {
            using var t = new SubTransaction(doc);
            try
            {
                t.Start();
                regiomn = defaultRegion.Duplicate(newName) as FilledRegionType;

                if (c is not null)
                    regiomn.ForegroundPatternColor = c;

                // mask = true sets IsMasking to false, and mask = false sets it to true. All three
                // callers in DrawRegions pass true.
                if (mask)
                    regiomn.IsMasking = false;
                else
                    regiomn.IsMasking = true;

                if (fm is not null)
                {
                    // The pattern is matched by name against the document's FillPatternElements.
                    // When none matches, b is null, the Id access throws, and the duplicate is
                    // rolled back before the exception is rethrown.
                    var a = doc.GetElements<FillPatternElement>();
                    var b = a.Where(fp => fp.Name == fm.Name).FirstOrDefault();
                    regiomn.ForegroundPatternId = b.Id;
                }

                t.Commit();
            }
            catch (Exception ex)
            {
                t.RollBack();
                var logger =
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(ex.Message ?? string.Empty);
                throw;
            }
        }

        return regiomn;
    }

    /// <summary>
    /// Draws debug regions for one field of view. It returns at once when there is no plan view and
    /// shows any exception in a message box.
    /// </summary>
    public static void DrawTest(FieldOfView fov, FenbeVo cam, Document doc, View planview, View3D view3D,
        XYZ eye, XYZ forward, double fovMaxAngle, double fovDistance, double IntervalDegrees,
        double ClosenessToLineToBeRemoved)
    {
        try
        {
            if (planview == null) return;
            var cp = planview.GetCutHeight();

            // The eye is lowered to the cut height and forward is flattened, so collected points
            // lie in the cut plane. The sweep runs from -fovMaxAngle/2 to +fovMaxAngle/2.
            var eye2 = new XYZ(eye.X, eye.Y, cp);
            var forward2 = new XYZ(forward.X, forward.Y, 0);
            var left = -fovMaxAngle / 2;
            var right = fovMaxAngle / 2;
            // IntervalDegrees is converted to radians (5° gives about 0.0873) before it is passed
            // with the sweep angle to GetNiceIntervalRadians.
            var interval = GetNiceIntervalRadians(IntervalDegrees * 2 * Math.PI / 360, fovMaxAngle);

            var allPoints = new List<XYZ>();

            var outlinePoints = new List<List<XYZ>>();

            var outlinePoints2 = new List<XYZ>();


            // Debugritning fills the three lists in place. allPoints and outlinePoints2 are single
            // outlines, and outlinePoints is a list of outlines.
            Debugritning(fov, cam, doc, view3D, fovDistance, eye2, forward2, left, right, interval, allPoints,
                outlinePoints, outlinePoints2, ClosenessToLineToBeRemoved);


            // Appending the eye closes each outline back at the eye before cleanup with
            // ClosenessToLineToBeRemoved.
            allPoints.Add(eye2);
            allPoints = ClenupPointsList(doc, allPoints, ClosenessToLineToBeRemoved);

            outlinePoints2.Add(eye2);
            // outlinePoints2 is cleaned only when it holds more than the eye and one other point.
            if (outlinePoints2.Count > 2)
                outlinePoints2 = ClenupPointsList(doc, outlinePoints2, ClosenessToLineToBeRemoved);


            DrawRegions(fov, cam, doc, planview, allPoints, outlinePoints, outlinePoints2);
        }
        catch (Exception e)
        {
            System.Windows.Forms.MessageBox.Show(e.Message);
        }
    }

    /// <summary>
    /// Draws allPoints with "bluefill", each list in outlinePoints with "bluefill2", and
    /// outlinePoints2 with "red".
    /// </summary>
    private static void DrawRegions(FieldOfView fov, FenbeVo cam, Document doc, View planview,
        List<XYZ> allPoints,
        List<List<XYZ>> outlinePoints, List<XYZ> outlinePoints2)
    {
        var filledRegiohns = doc.GetElements<FilledRegionType>();

        var testa = doc.GetFillPatterns();
        // Takes the first fill pattern whose target is Drawing. It may be null, in which case
        // duplicated types keep the copied pattern.
        var test = testa.Where(fm => fm.Target == Patterns.FillTarget.Drawing).FirstOrDefault();
        FilledRegionType red = null;
        FilledRegionType bluefill = null;
        FilledRegionType bluefill2 = null;
        try
        {
            // The types are created in order. If one throws, it and the ones after it stay null,
            // and the error is only logged.
            red = GetOrCreateFilledRegionType(test, doc, filledRegiohns, "red", new Color(196, 59, 59), true);
            bluefill = GetOrCreateFilledRegionType(test, doc, filledRegiohns, "bluefill", new Color(153, 235, 255), true);
            bluefill2 = GetOrCreateFilledRegionType(null, doc, filledRegiohns, "bluefill2", new Color(153, 235, 255), true);
        }
        catch (Exception e)
        {
            var logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Error(e.Message ?? string.Empty);
        }

        var invLine = doc.GetInvisibleLineStyle();

        // Nothing is drawn when the document has no invisible line style.
        if (invLine is not null)
        {
            CreateRegion(fov, cam, doc, planview, allPoints, bluefill, invLine);
            CreateRegionsFromLoops(fov, cam, doc, planview, outlinePoints, bluefill2, invLine);
            CreateRegionIfValid(fov, cam, doc, planview, outlinePoints2, red, invLine);
        }
    }
}
