/*
 * Casts rays from an eye point across a sweep of directions in a Revit 3D view and turns each
 * ray's hits, including elements inside linked models, into points. GetSweepDirections builds the
 * directions and SimplifyDirections thins them. For every ray, UpdateNearestDistances folds the
 * sorted hits into a hit distance, a marker distance and a red marker distance, all passed by
 * reference. Debugritning and DebugritningV2 write the resulting end points and subregion outlines
 * into lists the caller supplies, while CollectRegions hands each ray to ProcessHits, which
 * appends points to the open regions held by the FieldOfView's resolution guides and its
 * BehindWindowZone and closes a region when a ray breaks it. Because those regions live on the
 * FieldOfView between rays, rays must be processed in sweep order and
 * CloseAllRsolutionGuideRegions called once after the last ray.
 */
using Autodesk.Revit.DB;
using DuoVia.FuzzyStrings;
using log4net;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace PelteDex.FenbeVos.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Thins a direction list with the 3D simplifier and returns the surviving input objects
        /// rather than new ones, so their Angle stays attached. Each direction vector is treated as
        /// a point, and every point the simplifier keeps is matched back to an input whose
        /// Direction is almost equal; a kept point with no match is dropped.
        /// </summary>
        static List<XYZDirection> SimplifyDirections(List<XYZDirection> directions, double tolerance)
        {
            List<XYZDirection> results = new List<XYZDirection>();

            // Only the vector components go to the simplifier; the Angle of each direction takes
            // no part in deciding which directions survive.
            var simplifyingPoints = directions.Select(c => new Simplifynet.Point(c.Direction.X, c.Direction.Y, c.Direction.Z));

            SimplifyUtility3D simplify = new SimplifyUtility3D();
            // The tolerance is compared against distances between the vector tips, so tips that
            // lie close to a straight path between kept tips are removed and fewer rays are cast.
            List<Simplifynet.Point> result = simplify.Simplify(simplifyingPoints.ToArray(), tolerance, true);

            foreach (Simplifynet.Point pt in result)
            {
                XYZ xYZ = new XYZ(pt.X, pt.Y, pt.Z);
                // IsAlmostEqualTo is used because the point is rebuilt from doubles; if several
                // inputs are almost equal to it, the first in input order is taken.
                var tempXYZ = directions.Where(c => c.Direction.IsAlmostEqualTo(xYZ)).FirstOrDefault();
                bool xyzInList = tempXYZ != null;

                if (xyzInList)
                {
                    results.Add(tempXYZ);
                }
            }

            return results;
        }

        /// <summary>
        /// Casts one ray per simplified sweep direction and, for each, appends a point to
        /// awaypoints and sometimes one to awayPointsRed, while grouping consecutive marker hits
        /// into subregion outlines added to subregions. The output lists are only appended to, so
        /// the caller decides whether they start empty. fovDistance caps both the hits considered
        /// and the ray length when nothing nearer is hit.
        /// </summary>
        public static void Debugritning(FieldOfView fov, FenbeVo cam, Document doc, View3D view3D, double fovDistance, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval, List<XYZ> awaypoints, List<List<XYZ>> subregions, List<XYZ> awayPointsRed, double ClosenessToLineToBeRemoved)
        {
            XYZDirection direction;
            var close_distance = fovDistance;
            List<XYZ>? subRegion_temp = null;
            List<XYZ>? subRegion2_temp = null;
            double markerLen;
            double markerLenRed;
            double hit_distance;
            XYZ? markerPoint;
            List<XYZ> a_subPlane;

            List<string> declist = new List<string>();
            // The subregion grouping below works on runs of consecutive directions, so it depends
            // on the order this list has after simplifying.
            var line_vecs = GetSweepDirections(minVal, maxVal, interval, eyeplane, forwardplane);
            var box = view3D.CropBox;
            line_vecs = SimplifyDirections(line_vecs, 0.00008);

            Stopwatch watch_main = new Stopwatch();
            watch_main.Start();

            foreach (XYZDirection temp in line_vecs)
            {
                Stopwatch watch_single = new Stopwatch();
                watch_single.Start();
                direction = temp;
                // Two lines share the same origin and direction: line_away is rebound for the
                // marker point and then for the visible end, while line_away_red is bound only for
                // the red marker distance, so one binding never overwrites the other.
                Line line_away = Line.CreateUnbound(eyeplane, direction.Direction);
                Line line_away_red = Line.CreateUnbound(eyeplane, direction.Direction);
                // NaN marks a distance not found yet; UpdateNearestDistances sets these through
                // ref, and every later test checks IsNaN before using them.
                hit_distance = double.NaN;
                markerLen = double.NaN;
                markerLenRed = double.NaN;
                ReferenceIntersector refIntersector = new ReferenceIntersector(view3D)
                {
                    FindReferencesInRevitLinks = true
                };

                // Hits beyond fovDistance are discarded and the rest are sorted nearest first, so
                // UpdateNearestDistances sees them in increasing Proximity.
                IList<ReferenceWithContext> referenceWithContexts = refIntersector.Find(line_away.Origin, line_away.Direction)
                    .Where(c => c.Proximity <= fovDistance).ToList()
                    .OrderBy(c => c.Proximity).ToList();

                bool checkCloseHit = false;

                foreach (var refWithContext in referenceWithContexts)
                {
                    var reference = refWithContext.GetReference();

                    // For a hit inside a linked model the host document returns the
                    // RevitLinkInstance, so the element is fetched from the link document by
                    // LinkedElementId; the last argument tells UpdateNearestDistances which case
                    // it got. Hits whose element cannot be resolved are skipped.
                    Element hit_element = doc.GetElement(reference.ElementId);

                    if (hit_element is null)
                    {
                        continue;
                    }
                    if (hit_element is RevitLinkInstance linkInstance)
                    {
                        var linkedDoc = linkInstance.GetLinkDocument();
                        Element linked_element = linkedDoc.GetElement(reference.LinkedElementId);
                        if (linked_element is null)
                        {
                            continue;
                        }
                        UpdateNearestDistances(fov, ref hit_distance, ref markerLen, ref markerLenRed, ref checkCloseHit, refWithContext, reference, linked_element, true);
                    }
                    else
                    {
                        UpdateNearestDistances(fov, ref hit_distance, ref markerLen, ref markerLenRed, ref checkCloseHit, refWithContext, reference, hit_element, false);
                    }
                }

                markerPoint = null;
                // A marker point exists only when the marker distance is known, nearer than
                // fovDistance, longer than the short-curve tolerance below which Revit will not
                // create a curve, and in front of any hit. Example: markerLen 3 with hit_distance
                // 5 gives a marker point at parameter 3; with hit_distance 2 no marker point is
                // made.
                if (!double.IsNaN(markerLen) && markerLen < close_distance && Math.Abs(markerLen) > doc.Application.ShortCurveTolerance)
                {
                    if (double.IsNaN(hit_distance))
                    {
                        line_away.MakeBound(0, markerLen);
                        markerPoint = line_away.GetEndPoint(1);
                    }
                    else
                    {
                        if (hit_distance > markerLen)
                        {
                            line_away.MakeBound(0, markerLen);
                            markerPoint = line_away.GetEndPoint(1);
                        }
                    }
                }
                // The visible end of the ray is at fovDistance when nothing was hit within it,
                // otherwise at the hit distance. Example: fovDistance 10 and no hit ends the ray
                // at parameter 10; a hit at 4 ends it at 4.
                if ((double.IsNaN(hit_distance) || hit_distance > fovDistance) && Math.Abs(fovDistance) > doc.Application.ShortCurveTolerance)
                {
                    line_away.MakeBound(0, fovDistance);
                }
                else
                {
                    if (Math.Abs(hit_distance) > doc.Application.ShortCurveTolerance)
                    {
                        line_away.MakeBound(0, hit_distance);
                    }
                }
                XYZ away_end_point = line_away.GetEndPoint(1);
                // Each ray adds one point to awaypoints: the marker point when there is one,
                // otherwise the visible end.
                if (markerPoint == null)
                {
                    awaypoints.Add(away_end_point);
                }
                else
                {
                    awaypoints.Add(markerPoint);
                }
                // The red point does not depend on the marker or hit tests; it needs only a known
                // distance above the tolerance.
                if (!double.IsNaN(markerLenRed) && Math.Abs(markerLenRed) > doc.Application.ShortCurveTolerance)
                {
                    line_away_red.MakeBound(0, markerLenRed);
                    XYZ end_point = line_away_red.GetEndPoint(1);
                    awayPointsRed.Add(end_point);
                }

                #region subRegions
                // Consecutive rays that have a marker point and an Angle below maxVal form a run:
                // marker points gather in one list and the matching visible end points in the
                // other, so both lists always have the same length.
                if (markerPoint != null && direction.Angle < maxVal)
                {
                    if (subRegion_temp == null)
                    {
                        subRegion_temp = new List<XYZ>();
                        subRegion2_temp = new List<XYZ>();
                    }

                    subRegion_temp.Add(markerPoint);
                    subRegion2_temp.Add(away_end_point);
                }
                else
                {
                    // A ray without a marker point, or with an Angle of maxVal or more, ends the
                    // run. Runs of fewer than two rays are dropped, and a run still open after the
                    // last direction is not added.
                    if (subRegion_temp != null)
                    {
                        if (subRegion_temp.Count >= 2 && subRegion2_temp != null && subRegion2_temp.Count >= 2)
                        {
                            a_subPlane = new List<XYZ>();
                            // Reversing the marker points before appending the end points gives
                            // one outline that walks back along the near edge and out along the
                            // far edge. Example: markers m1, m2, m3 and ends e1, e2, e3 give m3,
                            // m2, m1, e1, e2, e3, which goes through ClenupPointsList with
                            // ClosenessToLineToBeRemoved before being stored.
                            subRegion_temp.Reverse();
                            a_subPlane.AddRange(subRegion_temp);
                            a_subPlane.AddRange(subRegion2_temp);
                            a_subPlane = ClenupPointsList(doc, a_subPlane, ClosenessToLineToBeRemoved);
                            subregions.Add(a_subPlane);
                        }
                        subRegion_temp = null;
                        subRegion2_temp = null;
                    }
                }
                #endregion
                watch_single.Stop();
            }

            watch_main.Stop();
            declist = declist.Distinct().ToList();
            string DecBuilder = string.Empty;
            foreach (string temp in declist)
            {
                DecBuilder = DecBuilder + temp + Environment.NewLine;
            }
        }

        /// <summary>
        /// Casts one ray per simplified sweep direction up to fov.ResolutionGuideDistanceMax and
        /// feeds each ray's hits to ProcessHits, which builds the regions on the FieldOfView's
        /// resolution guides and BehindWindowZone. cam.Panoramic is passed through so that
        /// ProcessHits sets the dead zone to 0 for panoramic cameras.
        /// </summary>
        public static void CollectRegions(FieldOfView fov, FenbeVo cam, Document doc, View3D view3D, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval)
        {
            try
            {
                var t = fov.VisibleResolutionGuidesInOrder;
                List<XYZDirection> temp_vecs = GetSweepDirections(minVal, maxVal, interval, eyeplane, forwardplane);
                var box = view3D.CropBox;
                var tempAgain = SimplifyDirections(temp_vecs, 0.00008);
                Stopwatch watch_main = new Stopwatch();
                watch_main.Start();
                foreach (XYZDirection temp in tempAgain)
                {
                    // A failure on one ray is logged and the sweep moves on to the next direction,
                    // so only that ray is missing from the regions.
                    try
                    {
                        Stopwatch watch_single = new Stopwatch();
                        watch_single.Start();
                        var line = Line.CreateUnbound(eyeplane, temp.Direction);

                        ReferenceIntersector referenceIntersector = new ReferenceIntersector(view3D)
                        {
                            FindReferencesInRevitLinks = true
                        };

                        // The range limit here is the field of view's largest guide distance
                        // rather than a caller-supplied distance; hits are sorted nearest first
                        // for UpdateNearestDistances.
                        IList<ReferenceWithContext> referenceWithContexts = referenceIntersector.Find(line.Origin, line.Direction)
                            .Where(c => c.Proximity <= fov.ResolutionGuideDistanceMax).ToList()
                            .OrderBy(c => c.Proximity).ToList();

                        ProcessHits(doc, fov, line, referenceWithContexts, cam.Panoramic);

                        watch_single.Stop();
                    }
                    catch (Exception ex)
                    {
                        var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Error(ex.Message ?? String.Empty);

                    }
                }

                // Runs after the last ray so that regions still open at the end of the sweep are
                // closed too; ProcessHits closes a region only when a ray breaks it.
                fov.CloseAllRsolutionGuideRegions(doc);

                watch_main.Stop();
            }
            catch (Exception ex)
            {
                // Any error outside the per-ray handling, such as while building or simplifying
                // the directions, is logged and the method returns without rethrowing.
                var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error("HelperFunctions.CollectRegions Method Error: " + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Runs the same ray, marker and subregion steps as Debugritning, with the same parameters
        /// and output lists; the rules noted there hold here as well.
        /// </summary>
        public static void DebugritningV2(FieldOfView fov, FenbeVo cam, Document doc, View3D view3D, double fovDistance, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval, List<XYZ> awaypoints, List<List<XYZ>> subregions, List<XYZ> awayPointsRed, double ClosenessToLineToBeRemoved)
        {
            XYZDirection direction;
            var close_distance = fovDistance;
            List<XYZ>? subRegion_temp = null;
            List<XYZ>? subRegion2_temp = null;
            double markerLen;
            double markerLenRed;
            double hit_distance;
            XYZ? markerPoint;
            List<XYZ> a_subPlane;

            List<string> declist = new List<string>();
            var line_vecs = GetSweepDirections(minVal, maxVal, interval, eyeplane, forwardplane);
            var box = view3D.CropBox;
            line_vecs = SimplifyDirections(line_vecs, 0.00008);

            Stopwatch watch_main = new Stopwatch();
            watch_main.Start();

            foreach (XYZDirection temp in line_vecs)
            {
                Stopwatch watch_single = new Stopwatch();
                watch_single.Start();
                direction = temp;
                Line line_away = Line.CreateUnbound(eyeplane, direction.Direction);
                Line line_away_red = Line.CreateUnbound(eyeplane, direction.Direction);
                hit_distance = double.NaN;
                markerLen = double.NaN;
                markerLenRed = double.NaN;
                ReferenceIntersector refIntersector = new ReferenceIntersector(view3D)
                {
                    FindReferencesInRevitLinks = true
                };

                // As in Debugritning, only hits within fovDistance are kept, nearest first.
                IList<ReferenceWithContext> referenceWithContexts = refIntersector.Find(line_away.Origin, line_away.Direction)
                    .Where(c => c.Proximity <= fovDistance).ToList()
                    .OrderBy(c => c.Proximity).ToList();

                bool checkCloseHit = false;

                foreach (var refWithContext in referenceWithContexts)
                {
                    var reference = refWithContext.GetReference();

                    Element hit_element = doc.GetElement(reference.ElementId);

                    if (hit_element is null)
                    {
                        continue;
                    }
                    if (hit_element is RevitLinkInstance linkInstance)
                    {
                        var linkedDoc = linkInstance.GetLinkDocument();
                        Element linked_element = linkedDoc.GetElement(reference.LinkedElementId);
                        if (linked_element is null)
                        {
                            continue;
                        }
                        UpdateNearestDistances(fov, ref hit_distance, ref markerLen, ref markerLenRed, ref checkCloseHit, refWithContext, reference, linked_element, true);
                    }
                    else
                    {
                        UpdateNearestDistances(fov, ref hit_distance, ref markerLen, ref markerLenRed, ref checkCloseHit, refWithContext, reference, hit_element, false);
                    }
                }

                markerPoint = null;
                // Same marker rule: known, nearer than fovDistance, above tolerance and in front
                // of any hit.
                if (!double.IsNaN(markerLen) && markerLen < close_distance && Math.Abs(markerLen) > doc.Application.ShortCurveTolerance)
                {
                    if (double.IsNaN(hit_distance))
                    {
                        line_away.MakeBound(0, markerLen);
                        markerPoint = line_away.GetEndPoint(1);
                    }
                    else
                    {
                        if (hit_distance > markerLen)
                        {
                            line_away.MakeBound(0, markerLen);
                            markerPoint = line_away.GetEndPoint(1);
                        }
                    }
                }
                if ((double.IsNaN(hit_distance) || hit_distance > fovDistance) && Math.Abs(fovDistance) > doc.Application.ShortCurveTolerance)
                {
                    line_away.MakeBound(0, fovDistance);
                }
                else
                {
                    if (Math.Abs(hit_distance) > doc.Application.ShortCurveTolerance)
                    {
                        line_away.MakeBound(0, hit_distance);
                    }
                }
                XYZ away_end_point = line_away.GetEndPoint(1);
                if (markerPoint == null)
                {
                    awaypoints.Add(away_end_point);
                }
                else
                {
                    awaypoints.Add(markerPoint);
                }
                if (!double.IsNaN(markerLenRed) && Math.Abs(markerLenRed) > doc.Application.ShortCurveTolerance)
                {
                    line_away_red.MakeBound(0, markerLenRed);
                    XYZ end_point = line_away_red.GetEndPoint(1);
                    awayPointsRed.Add(end_point);
                }

                #region subRegions
                // Runs shorter than two rays are dropped, and a run still open after the last
                // direction is not stored.
                if (markerPoint != null && direction.Angle < maxVal)
                {
                    if (subRegion_temp == null)
                    {
                        subRegion_temp = new List<XYZ>();
                        subRegion2_temp = new List<XYZ>();
                    }

                    subRegion_temp.Add(markerPoint);
                    subRegion2_temp.Add(away_end_point);
                }
                else
                {
                    if (subRegion_temp != null)
                    {
                        if (subRegion_temp.Count >= 2 && subRegion2_temp != null && subRegion2_temp.Count >= 2)
                        {
                            a_subPlane = new List<XYZ>();
                            subRegion_temp.Reverse();
                            a_subPlane.AddRange(subRegion_temp);
                            a_subPlane.AddRange(subRegion2_temp);
                            a_subPlane = ClenupPointsList(doc, a_subPlane, ClosenessToLineToBeRemoved);
                            subregions.Add(a_subPlane);
                        }
                        subRegion_temp = null;
                        subRegion2_temp = null;
                    }
                }
                #endregion
                watch_single.Stop();
            }

            watch_main.Stop();
            declist = declist.Distinct().ToList();
            string DecBuilder = string.Empty;
            foreach (string temp in declist)
            {
                DecBuilder = DecBuilder + temp + Environment.NewLine;
            }
        }

        /// <summary>
        /// Turns one ray's sorted hits into region points. It first reduces the hits to a hit
        /// distance, a marker distance and a red marker distance. Then, for each visible resolution
        /// guide in order, it adds far and near points to the guide's current regions or closes
        /// them, and finally extends or closes BehindWindowZone. Errors are caught at three levels,
        /// so one failing guide does not stop the other guides or the BehindWindowZone step.
        /// </summary>
        private static void ProcessHits(Document doc, FieldOfView fov, Line line_away, IList<ReferenceWithContext> referenceWithContexts, bool panoramic)
        {
            // Starting at ResolutionGuideDistanceMax instead of NaN treats a ray with no hit as
            // reaching the largest guide distance.
            double hit_distance = fov.ResolutionGuideDistanceMax;
            double markerLen = double.NaN;
            double markerLenRed = double.NaN;
            bool checkCloseHit = false;

            try
            {
                foreach (var refWithContext in referenceWithContexts)
                {
                    var reference = refWithContext.GetReference();

                    Element hit_element = doc.GetElement(reference.ElementId);

                    if (hit_element is null)
                    {
                        continue;
                    }
                    if (hit_element is RevitLinkInstance linkInstance)
                    {
                        var linkedDoc = linkInstance.GetLinkDocument();
                        Element linked_element = linkedDoc.GetElement(reference.LinkedElementId);
                        if (linked_element is null)
                        {
                            continue;
                        }
                        UpdateNearestDistances(fov, ref hit_distance, ref markerLen, ref markerLenRed, ref checkCloseHit, refWithContext, reference, linked_element, true);
                    }
                    else
                    {
                        UpdateNearestDistances(fov, ref hit_distance, ref markerLen, ref markerLenRed, ref checkCloseHit, refWithContext, reference, hit_element, false);
                    }
                }

                // wall_distance keeps the hit distance before the marker can shorten it, because
                // the BehindWindowZone step needs both values.
                double wall_distance = hit_distance;
                // A nearer marker becomes the effective end of the ray for every guide. Example: a
                // hit at 8 and a marker at 5 give hit_distance 5 and wall_distance 8.
                if (!double.IsNaN(markerLen) && markerLen < hit_distance)
                {
                    hit_distance = markerLen;
                }

                // The red marker distance is stored as fov.DeadZone.FarDistance for this ray;
                // without one, the earlier value is left unchanged.
                if (!double.IsNaN(markerLenRed))
                {
                    fov.DeadZone.FarDistance = markerLenRed;
                }

                foreach (ResolutionGuide resolutionGuide in fov.VisibleResolutionGuidesInOrder)
                {
                    try
                    {
                        // deadZone is each guide's near limit on this ray: the red marker
                        // distance, or 0 when there is none, when the guide is itself the dead
                        // zone, or when the camera is panoramic.
                        double deadZone = markerLenRed;
                        if (double.IsNaN(markerLenRed) || resolutionGuide.ZoneType == ResolutionGuideZoneType.DeadZone || panoramic)
                        {
                            deadZone = 0;
                        }

                        // The lists are created on demand so the additions below never work on a
                        // null region.
                        if (resolutionGuide.CurrentRegionFar == null)
                        {
                            resolutionGuide.CurrentRegionFar = new List<XYZ>();
                        }
                        if (resolutionGuide.CurrentRegionNear == null)
                        {
                            resolutionGuide.CurrentRegionNear = new List<XYZ>();
                        }

                        XYZ? farPoint = null;

                        // A guide with FarDistance 0, or one that ends inside the dead zone, is
                        // skipped for this ray without closing its current region. Example:
                        // deadZone 3 and FarDistance 2 skip the guide.
                        if (resolutionGuide.FarDistance == 0)
                        {
                            continue;
                        }

                        if (resolutionGuide.FarDistance <= deadZone)
                        {
                            continue;
                        }

                        // The guide's far boundary lies before the ray's end, so the far point is
                        // placed at FarDistance. Example: FarDistance 5 and hit_distance 8 add the
                        // point at parameter 5.
                        if (resolutionGuide.FarDistance <= hit_distance)
                        {
                            if (Math.Abs(resolutionGuide.FarDistance) > doc.Application.ShortCurveTolerance)
                            {
                                line_away.MakeBound(0, resolutionGuide.FarDistance);
                                farPoint = line_away.GetEndPoint(1);
                                resolutionGuide.CurrentRegionFar.Add(farPoint);
                            }
                        }

                        // The ray reaches past the dead zone, so this guide gets points; otherwise
                        // the ray stops inside the dead zone and the guide's current region is
                        // closed.
                        if (deadZone < hit_distance)
                        {
                            // Add the end point of the ray to the Far region if the region has no far point yet.
                            if (farPoint == null)
                            {
                                // When FarDistance lies beyond the ray's end, the far point falls
                                // back to the ray's end. Example: FarDistance 10 and hit_distance
                                // 6 add the point at parameter 6.
                                if (Math.Abs(hit_distance) > doc.Application.ShortCurveTolerance)
                                {
                                    line_away.MakeBound(0, hit_distance);
                                    farPoint = line_away.GetEndPoint(1);
                                    resolutionGuide.CurrentRegionFar.Add(farPoint);
                                }
                            }

                            // Parameter 0 of the line is the eye point, so without a dead zone the
                            // near edge of the region collapses to the eye.
                            XYZ nearPoint = line_away.GetEndPoint(0);

                            if (deadZone > 0)
                            {
                                // Set close distance to Dead Zone end point.
                                if (Math.Abs(deadZone) > doc.Application.ShortCurveTolerance)
                                {
                                    line_away.MakeBound(0, deadZone);
                                    nearPoint = line_away.GetEndPoint(1);
                                }
                            }

                            // Add end-point to current Near Region if current Near region is empty
                            if (resolutionGuide?.CurrentRegionNear?.Count() == 0)
                            {
                                resolutionGuide.CurrentRegionNear.Add(nearPoint);
                            }
                            else if (resolutionGuide?.CurrentRegionNear?.Last()?.IsAlmostEqualTo(nearPoint) == false)
                            {
                                // A near point is added only when it differs from the last one, so
                                // the same eye point or matching dead-zone points from
                                // neighbouring rays do not pile up, while far points are added ray
                                // by ray.
                                resolutionGuide.CurrentRegionNear.Add(nearPoint);
                            }
                        }
                        else
                        {
                            // A ray stopped inside the dead zone closes this guide's current
                            // region, so the rays on either side of it do not join into one
                            // region.
                            resolutionGuide.CloseCurrentRegion(doc);
                        }
                    }
                    catch (Exception ex)
                    {
                        var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Error(ex.Message ?? String.Empty);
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

                    // BehindWindowZone covers the stretch between the marker and the hit behind
                    // it, and only when the marker is known, within the largest guide distance and
                    // in front of that hit. Example: a marker at 5 and a wall_distance of 8 add a
                    // near point at 5 and a far point at 8.
                    if (!double.IsNaN(markerLen) && markerLen < fov.ResolutionGuideDistanceMax && markerLen < wall_distance)
                    {
                        // A gap no longer than the short-curve tolerance cannot be bound as a
                        // line, so it counts as no zone and the region is closed.
                        if (Math.Abs(wall_distance - markerLen) <= doc.Application.ShortCurveTolerance)
                        {
                            fov.BehindWindowZone.CloseCurrentRegion(doc);
                        }
                        else
                        {
                            // Binding from markerLen to wall_distance makes end point 0 the marker
                            // point and end point 1 the far point, unlike the guides above, which
                            // all bind from 0.
                            line_away.MakeBound(markerLen, wall_distance);

                            fov.BehindWindowZone.CurrentRegionNear.Add(line_away.GetEndPoint(0));

                            fov.BehindWindowZone.CurrentRegionFar.Add(line_away.GetEndPoint(1));
                        }
                    }
                    else
                    {
                        // A ray without a usable marker closes the zone's current region, so runs
                        // of marker rays separated by other rays form separate regions.
                        fov.BehindWindowZone.CloseCurrentRegion(doc);
                    }
                }
                catch (Exception ex)
                {
                    var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error("Error occured while setting up BehindWindowZone region: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error("Error occured while creating regions: " + ex.Message);
            }
        }
    }
}
