/*
 * Casts rays from the camera eye point across a fan of directions and sorts each ray's hits into
 * the nearest obstacle, sub zone and dead zone distances through ProcessObstacleHit, then turns
 * those distances into outline points. CollectRegions passes each ray's sorted hits to
 * UpdateResolutionGuideRegions, which appends far and near points to every visible resolution
 * guide and to the behind window zone. A guide's current region is closed when a ray is blocked at
 * or before its near distance, and CloseAllRsolutionGuideRegions runs once after the last ray.
 * Debugritning and DebugritningV2 cast the same rays but write raw end points, dead zone points
 * and finished sub zone polygons into lists the caller supplies, for drawing. All distances are
 * ray proximities from the eye point and are checked against the application's ShortCurveTolerance
 * before a line is bounded.
 */
using Autodesk.Revit.DB;
using TelnoBex;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// This is used to debug in real time the changes that we are making to the FOV. Do not use in production code
        /// </summary>
        public static void Debugritning(FieldOfView fov, AxisCamera cam, Document doc, View3D view3D, double fovDistance, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval, List<XYZ> awaypoints, List<List<XYZ>> subregions, List<XYZ> awayPointsRed, double ClosenessToLineToBeRemoved)
        {
            Line lineCrop;
            Line lineCropRed;

            // fovDistance caps every ray: a ray with no obstacle, or with its obstacle beyond this
            // distance, ends here.
            double modelClosestDistance = fovDistance;

            // Directions run from minVal to maxVal in steps of interval around eyeplane, oriented
            // by forwardplane, and are passed through SimplifyDirections with a fixed tolerance of
            // 0.00008 before any ray is cast.
            var angleList = HelperFunctions.CreateRotatedDirections(minVal, maxVal, interval, eyeplane, forwardplane);

            var angleListReduced = HelperFunctions.SimplifyDirections(angleList, 0.00008);
            // These two lists hold the open run of consecutive rays that produced a sub zone
            // point; null means no run is open.
            List<XYZ> awayPointsOriginalList = null;
            List<XYZ> currentRegionNear = null;

            double hstart;
            double hslut;
            double awayPoint;
            List<XYZ> subregionPoints;

            foreach (XYZDirection currentResult in angleListReduced)
            {
                // Two copies of the same ray are kept: lineCrop is bounded at the sub zone and
                // then at the obstacle, lineCropRed only at the dead zone, so the dead zone bound
                // never moves the other end points.
                lineCrop = Line.CreateUnbound(eyeplane, currentResult.Direction);
                lineCropRed = Line.CreateUnbound(eyeplane, currentResult.Direction);
                #region värden implementering
                // NaN marks "not hit" for the obstacle, sub zone and dead zone distances. They
                // must be reset for each ray because ProcessObstacleHit only lowers a value that
                // is NaN or farther than the new hit.
                hstart = double.NaN;
                hslut = double.NaN;
                awayPoint = double.NaN;
                var depthlist = new ReferenceIntersector(view3D) { FindReferencesInRevitLinks = true }.Find(lineCrop.Origin, lineCrop.Direction);

                // Negative proximities are dropped and the rest sorted nearest first, so the first
                // dead zone hit that ProcessObstacleHit records is the nearest one.
                var depthlistOrderdByProximity = depthlist.Where(a => a.Proximity >= 0).OrderBy(a => a.Proximity).ToList();

                // Passed as ProcessObstacleHit's deadZoneFound flag; it latches after the first
                // dead zone hit on this ray.
                bool hadWallInteresection = false;
                foreach (var refDist in depthlistOrderdByProximity)
                {
                    var refs = refDist.GetReference();

                    var element = doc.GetElement(refs.ElementId);

                    if (element == null)
                    {
                        //Unable to look up element, skipping this result
                        continue;
                    }

                    // Hits on a linked model return the link instance, so the element is resolved
                    // in the link document through LinkedElementId and flagged as a link, which
                    // skips the dead zone check in ProcessObstacleHit.
                    RevitLinkInstance link = element as RevitLinkInstance;
                    if (link != null)
                    {
                        // Intersection with a revit link
                        Element linkElement = link.GetLinkDocument().GetElement(refs.LinkedElementId);
                        if (linkElement != null)
                        {
                            //Intersection distance from a link
                            ProcessObstacleHit(fov, ref hstart, ref hslut, ref awayPoint, ref hadWallInteresection, refDist, refs, linkElement, true);
                        }

                    }
                    else
                    {
                        //Intersection distance from the main doc
                        ProcessObstacleHit(fov, ref hstart, ref hslut, ref awayPoint, ref hadWallInteresection, refDist, refs, element, false);
                    }

                }

                XYZ preAwayPoint = null;
                // A sub zone point is taken only when the sub zone hit lies inside fovDistance,
                // exceeds the short curve tolerance and comes before any obstacle. Example:
                // fovDistance 20, sub zone 6 and obstacle 9 give a point at 6; with the obstacle
                // at 4 there is none.
                if (!Double.IsNaN(hslut) && hslut < modelClosestDistance && Math.Abs(hslut) > doc.Application.ShortCurveTolerance)
                {
                    if (Double.IsNaN(hstart))
                    {
                        lineCrop.MakeBound(0, hslut);
                        preAwayPoint = lineCrop.GetEndPoint(1);
                    }
                    else if (hstart > hslut)
                    {
                        lineCrop.MakeBound(0, hslut);
                        preAwayPoint = lineCrop.GetEndPoint(1);
                    }
                }
                // The main end point is the obstacle, or fovDistance when there is no obstacle or
                // it lies farther. Example: fovDistance 20 with obstacle 25 bounds at 20; obstacle
                // 9 bounds at 9. Whenever preAwayPoint was set, this end point lies beyond it on
                // the same ray.
                if ((Double.IsNaN(hstart) || hstart > modelClosestDistance) && Math.Abs(modelClosestDistance) > doc.Application.ShortCurveTolerance)
                {
                    lineCrop.MakeBound(0, modelClosestDistance);
                }
                else if (Math.Abs(hstart) > doc.Application.ShortCurveTolerance)
                {
                    lineCrop.MakeBound(0, hstart);
                }

                XYZ currentEndPoint = lineCrop.GetEndPoint(1);
                // awaypoints gets exactly one point per ray, and the sub zone point takes priority
                // over the end point.
                if (preAwayPoint == null)
                {
                    awaypoints.Add(currentEndPoint);
                }
                else
                {
                    awaypoints.Add(preAwayPoint);
                }

                // Dead zone points go only to awayPointsRed, and rays without one add nothing
                // there, so this list can be shorter than awaypoints.
                if (!Double.IsNaN(awayPoint) && Math.Abs(awayPoint) > doc.Application.ShortCurveTolerance)
                {
                    lineCropRed.MakeBound(0, awayPoint);
                    XYZ fovOrgins = lineCropRed.GetEndPoint(1);
                    awayPointsRed.Add(fovOrgins);
                }
                #endregion

                // A ray with a sub zone point extends the open run; a ray without one, or at an
                // angle of maxVal or more, ends it. Both lists receive one point per ray, so they
                // stay the same length.
                if (preAwayPoint != null && currentResult.Angle < maxVal)
                {
#region värden implementering
                    if (awayPointsOriginalList == null)
                    {
                        awayPointsOriginalList = new List<XYZ>();
                        currentRegionNear = new List<XYZ>();
                    }

                    awayPointsOriginalList.Add(preAwayPoint);
                    currentRegionNear.Add(currentEndPoint);
#endregion
                }
                else
                {
#region värden implementering
                    //we have identified the area we need to collect the points for
                    if (awayPointsOriginalList != null)
                    {
                        // Runs of fewer than two rays are dropped. The outline walks the sub zone
                        // points backwards and then the end points forwards: sub zone points
                        // S1,S2,S3 and end points E1,E2,E3 give S3,S2,S1,E1,E2,E3.
                        if (awayPointsOriginalList.Count >= 2 && currentRegionNear != null && currentRegionNear.Count >= 2)
                        {
                            subregionPoints = new List<XYZ>();
                            awayPointsOriginalList.Reverse();
                            subregionPoints.AddRange(awayPointsOriginalList);
                            subregionPoints.AddRange(currentRegionNear);
                            // The caller's closeness threshold goes to ClenupPointsList, and its
                            // result replaces the raw list before it is stored.
                            subregionPoints = ClenupPointsList(doc, subregionPoints, ClosenessToLineToBeRemoved);
                            subregions.Add(subregionPoints);

                        }
                        // Resetting to null makes the next ray with a sub zone point start a fresh
                        // run.
                        awayPointsOriginalList = null;
                        currentRegionNear = null;
                    }
#endregion
                }


            }
        }
        /// <summary>
        /// Collect all Regions and assign then to the FOV object
        /// </summary>
        /// <param name="view3D">The 3D view that we are working on</param>
        /// <param name="eyeplane">eye level of the camera</param>
        /// <param name="forwardplane">forward direction</param>
        /// <param name="minVal">Min field angle</param>
        /// <param name="maxVal">Max field angle</param>
        /// <param name="interval">The interval that we are working with. 1 draws a ray line every 1 degree in both horizontal and vertical direction</param>
        public static void CollectRegions(FieldOfView fov, AxisCamera cam, Document doc, View3D view3D, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval)
        {
            try
            {
                // No fovDistance cap applies here; UpdateResolutionGuideRegions limits each ray to
                // fov.ResolutionGuideDistanceMax instead.
                List<XYZDirection> angleList = HelperFunctions.CreateRotatedDirections(minVal, maxVal, interval, eyeplane, forwardplane);

                List<XYZDirection> angleListReduced = HelperFunctions.SimplifyDirections(angleList, 0.00008);

                foreach (XYZDirection resultat in angleListReduced)
                {
                    try
                    {
                        Line lineCrop = Line.CreateUnbound(eyeplane, resultat.Direction);

                        // A new intersector for each ray searches the given 3D view, including
                        // linked models, for faces crossed by the unbound line.
                        IList<ReferenceWithContext> ref_with_dists =
                            new ReferenceIntersector(view3D) { FindReferencesInRevitLinks = true }
                            .Find(lineCrop.Origin, lineCrop.Direction);

                        IList<ReferenceWithContext> reference_with_depths =
                            ref_with_dists.Where(a => a.Proximity >= 0)
                            .OrderBy(a => a.Proximity)
                            .ToList();

                        // Guides collect points over consecutive rays, so each ray extends the
                        // outlines left open by the previous one. A failing ray is logged and
                        // skipped, and the open regions stay as they were.
                        UpdateResolutionGuideRegions(doc, fov, lineCrop, reference_with_depths, cam.Panoramic);
                    }
                    catch (Exception ex)
                    {
                        log4net.ILog log;
                        log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(ex.Message ?? string.Empty);
                    }
                }
                // This runs once, after all rays, so that regions still open at the last direction
                // are finished.
                fov.CloseAllRsolutionGuideRegions(doc);
            }
            catch (System.Exception ex)
            {
                ILog log;
                log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                // A failure outside a single ray, including one in CloseAllRsolutionGuideRegions,
                // stops the whole collection and is only logged.
                log.Error("Cannot get resolution guide radial zones: " + ex.Message);
            }
        }
        /// <summary>
        /// For diagnostic purposes. Do not use in production code
        /// </summary>
        public static void DebugritningV2(FieldOfView fov, AxisCamera cam, Document doc, View3D view3D, double fovDistance, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval, List<XYZ> awaypoints, List<List<XYZ>> subregions, List<XYZ> awayPointsRed, double ClosenessToLineToBeRemoved)
        {
            Line lineCrop;
            Line lineCropRed;

            // Each ray follows the same steps as in Debugritning: an obstacle or fovDistance end
            // point, an optional sub zone point and an optional dead zone point.
            double modelClosestDistance = fovDistance;

            var angleList = HelperFunctions.CreateRotatedDirections(minVal, maxVal, interval, eyeplane, forwardplane);

            var angleListReduced = HelperFunctions.SimplifyDirections(angleList, 0.00008);
            List<XYZ> awayPointsOriginalList = null;
            List<XYZ> currentRegionNear = null;

            double hstart;
            double hslut;
            double awayPoint;
            List<XYZ> subregionPoints;

            foreach (XYZDirection currentResult in angleListReduced)
            {
                lineCrop = Line.CreateUnbound(eyeplane, currentResult.Direction);
                lineCropRed = Line.CreateUnbound(eyeplane, currentResult.Direction);
                #region värden implementering
                hstart = double.NaN;
                hslut = double.NaN;
                awayPoint = double.NaN;
                var depthlist = new ReferenceIntersector(view3D) { FindReferencesInRevitLinks = true }.Find(lineCrop.Origin, lineCrop.Direction);

                // Hits are sorted nearest first, which the dead zone latch in ProcessObstacleHit
                // relies on to keep the nearest dead zone hit.
                var depthlistOrderdByProximity = depthlist.Where(a => a.Proximity >= 0).OrderBy(a => a.Proximity).ToList();

                bool hadWallInteresection = false;
                foreach (var refDist in depthlistOrderdByProximity)
                {
                    var refs = refDist.GetReference();

                    var element = doc.GetElement(refs.ElementId);

                    if (element == null)
                    {
                        //Unable to look up element, skipping this result
                        continue;
                    }

                    RevitLinkInstance link = element as RevitLinkInstance;
                    if (link != null)
                    {
                        // Intersection with a revit link
                        Element linkElement = link.GetLinkDocument().GetElement(refs.LinkedElementId);
                        if (linkElement != null)
                        {
                            //Intersection distance from a link
                            ProcessObstacleHit(fov, ref hstart, ref hslut, ref awayPoint, ref hadWallInteresection, refDist, refs, linkElement, true);
                        }

                    }
                    else
                    {
                        //Intersection distance from the main doc
                        ProcessObstacleHit(fov, ref hstart, ref hslut, ref awayPoint, ref hadWallInteresection, refDist, refs, element, false);
                    }

                }

                XYZ preAwayPoint = null;
                // A zero or tiny sub zone distance is ignored so that no degenerate line is
                // bounded.
                if (!Double.IsNaN(hslut) && hslut < modelClosestDistance && Math.Abs(hslut) > doc.Application.ShortCurveTolerance)
                {
                    if (Double.IsNaN(hstart))
                    {
                        lineCrop.MakeBound(0, hslut);
                        preAwayPoint = lineCrop.GetEndPoint(1);
                    }
                    else if (hstart > hslut)
                    {
                        lineCrop.MakeBound(0, hslut);
                        preAwayPoint = lineCrop.GetEndPoint(1);
                    }
                }
                // When hstart is at or below the tolerance and fovDistance is not chosen, neither
                // branch runs and lineCrop keeps any bound set just above.
                if ((Double.IsNaN(hstart) || hstart > modelClosestDistance) && Math.Abs(modelClosestDistance) > doc.Application.ShortCurveTolerance)
                {
                    lineCrop.MakeBound(0, modelClosestDistance);
                }
                else if (Math.Abs(hstart) > doc.Application.ShortCurveTolerance)
                {
                    lineCrop.MakeBound(0, hstart);
                }

                XYZ currentEndPoint = lineCrop.GetEndPoint(1);
                if (preAwayPoint == null)
                {
                    awaypoints.Add(currentEndPoint);
                }
                else
                {
                    awaypoints.Add(preAwayPoint);
                }

                if (!Double.IsNaN(awayPoint) && Math.Abs(awayPoint) > doc.Application.ShortCurveTolerance)
                {
                    lineCropRed.MakeBound(0, awayPoint);
                    XYZ fovOrgins = lineCropRed.GetEndPoint(1);
                    awayPointsRed.Add(fovOrgins);
                }
                #endregion

                // An angle of maxVal or more forces the open run to close even when this ray has a
                // sub zone point.
                if (preAwayPoint != null && currentResult.Angle < maxVal)
                {
                    #region värden implementering
                    if (awayPointsOriginalList == null)
                    {
                        awayPointsOriginalList = new List<XYZ>();
                        currentRegionNear = new List<XYZ>();
                    }

                    awayPointsOriginalList.Add(preAwayPoint);
                    currentRegionNear.Add(currentEndPoint);
                    #endregion
                }
                else
                {
                    #region värden implementering
                    //we have identified the area we need to collect the points for
                    if (awayPointsOriginalList != null)
                    {
                        if (awayPointsOriginalList.Count >= 2 && currentRegionNear != null && currentRegionNear.Count >= 2)
                        {
                            subregionPoints = new List<XYZ>();
                            // The reversal happens in place, and the list is set to null right
                            // after, so the reordered list is not used again.
                            awayPointsOriginalList.Reverse();
                            subregionPoints.AddRange(awayPointsOriginalList);
                            subregionPoints.AddRange(currentRegionNear);
                            subregionPoints = ClenupPointsList(doc, subregionPoints, ClosenessToLineToBeRemoved);
                            subregions.Add(subregionPoints);

                        }
                        awayPointsOriginalList = null;
                        currentRegionNear = null;
                    }
                    #endregion
                }


            }
        }
        /// <summary>
        /// Extends the near and far outlines of every visible resolution guide and the behind window zone along one ray
        /// </summary>
        private static void UpdateResolutionGuideRegions(Document doc, FieldOfView fov, Line lineCrop, IList<ReferenceWithContext> referencesWithDepth, bool panoramic)
        {
            // Obstacles start at ResolutionGuideDistanceMax, so only hits closer than that can
            // shorten the ray, and with no obstacle every guide is cut at this maximum.
            double obstacleDistance = fov.ResolutionGuideDistanceMax;
            // NaN means this ray met no sub zone or no dead zone.
            double subZoneDistance = double.NaN;
            double deadZoneDistance = double.NaN;
            bool deadZoneFound = false;
            try
            {
                foreach (ReferenceWithContext refDist in referencesWithDepth)
                {
                    Reference refs = refDist.GetReference();
                    Element element = doc.GetElement(refs.ElementId);
                    if (element == null)
                    {
                        continue;
                    }

                    RevitLinkInstance link = element as RevitLinkInstance;
                    if (link != null)
                    {
                        Element linkElement = link.GetLinkDocument().GetElement(refs.LinkedElementId);
                        if (linkElement == null)
                        {
                            continue;
                        }
                        ProcessObstacleHit(fov, ref obstacleDistance, ref subZoneDistance, ref deadZoneDistance, ref deadZoneFound, refDist, refs, linkElement, true);
                    }
                    else
                    {
                        ProcessObstacleHit(fov, ref obstacleDistance, ref subZoneDistance, ref deadZoneDistance, ref deadZoneFound, refDist, refs, element, false);
                    }
                }

                // farthestDistance keeps the obstacle distance from before the sub zone clamp,
                // because the behind window zone reaches out to it. Example: obstacle 12 and
                // curtain wall at 8 give farthestDistance 12 and obstacleDistance 8.
                double farthestDistance = obstacleDistance;
                if (!double.IsNaN(subZoneDistance) && subZoneDistance < obstacleDistance)
                {
                    obstacleDistance = subZoneDistance;
                }
                if (!double.IsNaN(deadZoneDistance))
                {
                    // DeadZone.FarDistance is overwritten on every ray that meets the dead zone,
                    // so it ends with the last such ray's value.
                    fov.DeadZone.FarDistance = deadZoneDistance;
                }

                foreach (ResolutionGuide guide in fov.VisibleResolutionGuidesInOrder)
                {
                    try
                    {
                        double nearDistance = deadZoneDistance;
                        // Guides start at the dead zone's far edge. The dead zone guide itself,
                        // panoramic cameras and rays with no dead zone hit start at the eye point
                        // instead.
                        if (double.IsNaN(deadZoneDistance) || guide.ZoneType == ResolutionGuideZoneType.DeadZone || panoramic)
                        {
                            nearDistance = 0;
                        }
                        if (guide.CurrentRegionFar == null)
                        {
                            guide.CurrentRegionFar = new List<XYZ>();
                        }
                        if (guide.CurrentRegionNear == null)
                        {
                            guide.CurrentRegionNear = new List<XYZ>();
                        }

                        XYZ farPoint = null;
                        // A guide with no range, or one ending at or before its near distance,
                        // gets no points on this ray, and its open region is left open rather than
                        // closed.
                        if (guide.FarDistance == 0 || guide.FarDistance <= nearDistance)
                        {
                            continue;
                        }

                        // A guide that reaches no farther than the obstacle gets its far point at
                        // its own far distance.
                        if (guide.FarDistance <= obstacleDistance && Math.Abs(guide.FarDistance) > doc.Application.ShortCurveTolerance)
                        {
                            lineCrop.MakeBound(0, guide.FarDistance);
                            farPoint = lineCrop.GetEndPoint(1);
                            guide.CurrentRegionFar.Add(farPoint);
                        }

                        // Example with dead zone 2 and obstacle 8: a guide ending at 5 gets far 5
                        // and near 2, and a guide ending at 10 is cut to far 8 with near 2.
                        if (nearDistance < obstacleDistance)
                        {
                            if (farPoint == null && Math.Abs(obstacleDistance) > doc.Application.ShortCurveTolerance)
                            {
                                lineCrop.MakeBound(0, obstacleDistance);
                                farPoint = lineCrop.GetEndPoint(1);
                                guide.CurrentRegionFar.Add(farPoint);
                            }

                            // Once lineCrop has been bounded from 0, end point 0 is the ray
                            // origin, so the near point defaults to the eye point when
                            // nearDistance is 0.
                            XYZ nearPoint = lineCrop.GetEndPoint(0);
                            if (nearDistance > 0 && Math.Abs(nearDistance) > doc.Application.ShortCurveTolerance)
                            {
                                lineCrop.MakeBound(0, nearDistance);
                                nearPoint = lineCrop.GetEndPoint(1);
                            }

                            // An equal near point is not added again, so rays that all start at
                            // the eye point add that point once instead of once per ray.
                            if (guide.CurrentRegionNear.Count == 0)
                            {
                                guide.CurrentRegionNear.Add(nearPoint);
                            }
                            else if (guide.CurrentRegionNear.Last()?.IsAlmostEqualTo(nearPoint) == false)
                            {
                                guide.CurrentRegionNear.Add(nearPoint);
                            }
                        }
                        else
                        {
                            // The obstacle is at or before the near distance, so the guide has no
                            // visible stretch on this ray. Its current region is closed, and the
                            // next ray that reaches it starts a new one.
                            guide.CloseCurrentRegion(doc);
                        }
                    }
                    catch (Exception ex)
                    {
                        ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(ex.Message ?? string.Empty);
                    }
                }

                try
                {
                    if (fov.BehindWindowZone.CurrentRegionFar == null)
                    {
                        fov.BehindWindowZone.CurrentRegionFar = new List<XYZ>();
                    }
                    if (fov.BehindWindowZone.CurrentRegionNear == null)
                    {
                        fov.BehindWindowZone.CurrentRegionNear = new List<XYZ>();
                    }

                    // The behind window zone covers the stretch between a sub zone hit and the
                    // obstacle behind it. Example: sub zone 8, farthestDistance 12 and maximum 30
                    // add a near point at 8 and a far point at 12.
                    if (!double.IsNaN(subZoneDistance) && subZoneDistance < fov.ResolutionGuideDistanceMax && subZoneDistance < farthestDistance)
                    {
                        // A gap within tolerance would bound a degenerate line, so the region is
                        // closed instead.
                        if (Math.Abs(farthestDistance - subZoneDistance) <= doc.Application.ShortCurveTolerance)
                        {
                            fov.BehindWindowZone.CloseCurrentRegion(doc);
                        }
                        else
                        {
                            lineCrop.MakeBound(subZoneDistance, farthestDistance);
                            fov.BehindWindowZone.CurrentRegionNear.Add(lineCrop.GetEndPoint(0));
                            fov.BehindWindowZone.CurrentRegionFar.Add(lineCrop.GetEndPoint(1));
                        }
                    }
                    else
                    {
                        // With no sub zone, or none before both the obstacle and the maximum, the
                        // current behind window region ends.
                        fov.BehindWindowZone.CloseCurrentRegion(doc);
                    }
                }
                catch (Exception ex)
                {
                    ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Error(ResourceStrings.GetString(271239980) + ex.Message);
                }
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(ResourceStrings.GetString(271239971) + ex.Message);
            }
        }
        /// <summary>
        /// Updates the obstacle, sub zone and dead zone distances with one ray hit
        /// </summary>
        private static void ProcessObstacleHit(FieldOfView fov, ref double obstacleDistance, ref double subZoneDistance, ref double deadZoneDistance, ref bool deadZoneFound, ReferenceWithContext refDist, Reference reference, Element element, bool isLink)
        {
            // Dead zone detection applies only to surface hits in the host document on the field
            // of view's own family instance whose graphics style name starts with a fixed resource
            // prefix. deadZoneFound latches, so with sorted input only the nearest such hit is
            // kept.
            if (reference.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE && !isLink)
            {
                GeometryObject geometryObject = element.GetGeometryObjectFromReference(reference);
                GraphicsStyle style = element.Document.GetElement(geometryObject.GraphicsStyleId) as GraphicsStyle;
                if (style != null && element.Id.IntegerValue == fov.FamilyInstance.Id.IntegerValue)
                {
                    if (style.Name.StartsWith(ResourceStrings.GetString(271240067)) && !deadZoneFound)
                    {
                        deadZoneDistance = refDist.Proximity;
                        deadZoneFound = true;
                    }
                }
            }

            // Walls without a curtain grid may count as obstacles; walls with one always set the
            // sub zone and never the obstacle.
            Wall wall = element as Wall;
            if (wall != null)
            {
                if (wall.CurtainGrid == null)
                {
                    // Each distance only moves closer: a hit replaces it when it is NaN or nearer.
                    if (FindObstacle(fov, element, reference) && (double.IsNaN(obstacleDistance) || refDist.Proximity < obstacleDistance))
                    {
                        obstacleDistance = refDist.Proximity;
                    }
                }
                else if (double.IsNaN(subZoneDistance) || refDist.Proximity < subZoneDistance)
                {
                    subZoneDistance = refDist.Proximity;
                }
            }
            else if (FindObstacle(fov, element, reference) && (double.IsNaN(obstacleDistance) || refDist.Proximity < obstacleDistance))
            {
                obstacleDistance = refDist.Proximity;
            }

            // Any element, wall or not, can also set the sub zone through isSubZone, which may
            // lower a distance already set by a curtain wall.
            if (element != null && isSubZone(fov, element, reference))
            {
                if (double.IsNaN(subZoneDistance) || refDist.Proximity < subZoneDistance)
                {
                    subZoneDistance = refDist.Proximity;
                }
            }
        }
    }
}
