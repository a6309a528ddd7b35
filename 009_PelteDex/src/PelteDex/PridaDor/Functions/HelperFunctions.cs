/*
 * Casts a fan of rays from an eye point through a 3D view to find where a camera's field of view
 * is blocked and where its resolution guides end. Directions come from GetPoints and are thinned
 * by simlifyVectors before any ray is cast, so the simplifier tolerance sets how many Revit
 * intersection queries run. Debugritning and DebugritningV2 take the same steps. Each ray's hits,
 * in the host model or a linked one, go through ProcessIntersection, which fills per-ray distances
 * by reference. From those distances they build an end point per ray, optional red points, and
 * polygons from runs of consecutive blocked rays. CollectRegions instead hands each ray's hits to
 * CollectRegionIntersections, then calls CloseAllRsolutionGuideRegions on the field of view once
 * the loop over rays has finished.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Visual;
using PelteDex.PridaDor;
using PelteDex.PridaDor.Intersections;
using DuoVia.FuzzyStrings;
using log4net;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Thins a fan of ray directions with Simplifynet's 3D simplifier, treating each direction
        /// vector as a point. Surviving points are mapped back to the original XYZDirection by
        /// matching X, Y and Z, so two identical input directions resolve to the first one in the
        /// list; order follows the simplifier's output.
        /// </summary>
        private static List<XYZDirection> simlifyVectors(List<XYZDirection> points, double tolerance)
        {
            List<XYZDirection> dirs = new List<XYZDirection>();
            // The direction's own X, Y and Z become the simplifier point, so the tolerance applies
            // to direction components and not to distances in the model.
            var modifiedPoints = points.Select(a => new Simplifynet.Point(a.Direction.X, a.Direction.Y, a.Direction.Z)).ToArray();
            var simplifier = new SimplifyUtility3D();
            var smoothedShape1535Pts1D = simplifier.Simplify(modifiedPoints, tolerance, true);
            foreach (var p in smoothedShape1535Pts1D)
            {
                var revitPoint = new XYZ(p.X, p.Y, p.Z);
                // Exact floating-point equality on the coordinates works only because the simplifier returns
                // coordinates taken from the input. Points it produced any other way would be
                // silently dropped.
                var dir = points.Where(a => a.Direction.X == revitPoint.X && a.Direction.Y == revitPoint.Y && a.Direction.Z == revitPoint.Z).FirstOrDefault();

                // FirstOrDefault yields null when no input direction matches, and such a point is
                // skipped.
                if (dir != null)
                {
                    dirs.Add(dir);
                }
            }

            return dirs;
        }


        /// <summary>
        /// Results come back only through the caller's lists: awaypoints gets one point per thinned
        /// direction, awayPointsRed gets a point only where the red distance was set, and
        /// subregions gets one cleaned polygon per run of blocked rays. Directions are handled in
        /// the order simlifyVectors returns them, and runs are detected in that order, so that
        /// order shapes the subregions.
        /// </summary>
        public static void Debugritning(FieldOfView fov,AxisCamera cam,Document doc, View3D view3D, double fovDistance, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval, List<XYZ> awaypoints, List<List<XYZ>> subregions, List<XYZ> awayPointsRed, double ClosenessToLineToBeRemoved)
        {
            string identifier = string.Empty;
            
            List<string> results = new List<string>();
            List<XYZDirection> dirs = GetPoints(minVal, maxVal, interval, eyeplane, forwardplane);
            var cropBox = view3D.CropBox;

            // Thinning happens before any ray is cast, so a dropped direction adds no away point
            // and cannot start or extend a run.
            dirs = simlifyVectors(dirs, 0.00008);
            Stopwatch totalWatch = new Stopwatch();
            totalWatch.Start();
            // These two lists hold the open run of blocked rays across loop iterations; both are
            // null when no run is open and are created and cleared together.
            List<XYZ> closestPoints = null;
            List<XYZ> lasstPoitns = null;
            foreach (var dir in dirs)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                // Two lines on the same ray are needed because MakeBound changes a line in place:
                // lineFov is cut to the hit and then to the range limit, while linePoint is cut
                // only to the red distance.
                Line lineFov = Line.CreateUnbound(eyeplane, dir.Direction);
                Line linePoint = Line.CreateUnbound(eyeplane, dir.Direction);
                // NaN marks a distance as not set; ProcessIntersection gets these by reference,
                // and every test below treats NaN as no value.
                double intersectectionDistance = double.NaN;
                double intersectionResolutionGuide = double.NaN;
                double linePointFalldsem = double.NaN;
                ReferenceIntersector intersector = new ReferenceIntersector(view3D);
                // With link search on, hits on linked-model geometry are returned too, carrying
                // the link instance as their element.
                intersector.FindReferencesInRevitLinks = true;
                var intersections = intersector.Find(lineFov.Origin, lineFov.Direction);
                // Hits nearer than 0.001 are dropped so geometry touching the eye point does not
                // count, and sorting by Proximity hands hits to ProcessIntersection nearest first.
                intersections = intersections.Where(a=>a.Proximity > 0.001).OrderBy(a => a.Proximity).ToList();
                bool found = false;

                foreach (var sectionwitCtx in intersections)
                {
                    var section = sectionwitCtx.GetReference();
                    var intersectObjectid = doc.GetElement(section.ElementId);
                    if (intersectObjectid == null)
                        continue;

                    // The host document only knows the link instance, so the hit element is looked
                    // up in the link document by LinkedElementId; the final bool tells
                    // ProcessIntersection which case applies.
                    if (intersectObjectid is RevitLinkInstance)
                    {
                        var doc2 = (intersectObjectid as RevitLinkInstance).GetLinkDocument();
                        var element2 = doc2.GetElement(section.LinkedElementId);
                        if (element2 == null) continue;

                        ProcessIntersection(fov, ref intersectionResolutionGuide, ref intersectectionDistance, ref linePointFalldsem, ref found, sectionwitCtx, section, element2, true);
                    }
                    else
                    {
                        ProcessIntersection(fov, ref intersectionResolutionGuide, ref intersectectionDistance, ref linePointFalldsem, ref found, sectionwitCtx, section, intersectObjectid, false);
                    }
                }


                XYZ closestPoint = null;
                // A hit needs a set distance inside fovDistance and longer than Revit's short
                // curve tolerance, below which a line cannot be made. Example: fovDistance 30, a
                // hit at 12 and no guide gives closestPoint 12 along the ray.
                if (!double.IsNaN(intersectectionDistance) && intersectectionDistance < fovDistance && Math.Abs(intersectectionDistance) > doc.Application.ShortCurveTolerance)
                {
                    if (double.IsNaN(intersectionResolutionGuide))
                    {
                        lineFov.MakeBound(0, intersectectionDistance);
                        closestPoint = lineFov.GetEndPoint(1);
                    }
                    else
                    {
                        // When a resolution guide exists, the hit is used only if it lies nearer
                        // than that guide distance; otherwise closestPoint stays null and the ray ends
                        // at the guide or view limit below.
                        if (intersectectionDistance < intersectionResolutionGuide)
                        {
                            lineFov.MakeBound(0, intersectectionDistance);
                            closestPoint = lineFov.GetEndPoint(1);
                        }
                    }
                }


                #region Outside of range
                // The far end is fovDistance unless a guide lies nearer. With fovDistance 30, a
                // guide that is NaN or at 40 ends the ray at 30, while a guide at 10 ends it at
                // 10.
                if ((double.IsNaN(intersectionResolutionGuide) || intersectionResolutionGuide > fovDistance) && Math.Abs(fovDistance) > doc.Application.ShortCurveTolerance)
                {
                    lineFov.MakeBound(0, fovDistance);
                }
                else
                {
                    if (Math.Abs(intersectionResolutionGuide) > doc.Application.ShortCurveTolerance)
                    {
                        lineFov.MakeBound(0, intersectionResolutionGuide);
                    }
                }

                #endregion

                // point is the far end after the range step; it becomes the away point only when
                // no hit was accepted, and it is the outer edge point when the ray joins a run.
                XYZ point = lineFov.GetEndPoint(1);
                if (closestPoint == null)
                {
                    awaypoints.Add(point);
                }
                else
                {
                    awaypoints.Add(closestPoint);
                }

                // The red point sits on its own line, so it does not depend on the hit or range
                // bounds set on lineFov.
                if (!double.IsNaN(linePointFalldsem) && Math.Abs(linePointFalldsem) > doc.Application.ShortCurveTolerance)
                {
                    linePoint.MakeBound(0, linePointFalldsem);
                    XYZ point2 = linePoint.GetEndPoint(1);
                    awayPointsRed.Add(point2);
                }


                // A ray extends the run only if it has an accepted hit and its Angle is below
                // maxVal; any other ray closes the open run.
                if (closestPoint != null && dir.Angle < maxVal)
                {  
                    if(closestPoints == null)
                    {
                        closestPoints = new List<XYZ>();
                        lasstPoitns = new List<XYZ>();
                    }
                    closestPoints.Add(closestPoint);
                    lasstPoitns.Add(point);
                }
                else
                {
                    if (closestPoints != null)
                    {                        
                        // Runs of fewer than two rays are discarded, since they cannot outline an
                        // area.
                        if (closestPoints.Count >= 2 && lasstPoitns != null && lasstPoitns.Count >= 2)
                        {
                            var localPoints = new List<XYZ>();
                            // Reversing the near points and then appending the far points lists
                            // the outline as one loop: hits n1, n2, n3 and far ends f1, f2, f3
                            // give n3, n2, n1, f1, f2, f3.
                            closestPoints.Reverse();
                            localPoints.AddRange(closestPoints);
                            localPoints.AddRange(lasstPoitns);
                            // The cleaned list replaces the loop before it is stored, with
                            // ClosenessToLineToBeRemoved passed as the threshold.
                            localPoints = ClenupPointsList(doc, localPoints, ClosenessToLineToBeRemoved);                            
                            subregions.Add(localPoints);
                        }
                        // Clearing both lists lets the next blocked ray start a fresh run.
                        closestPoints = null;
                        lasstPoitns = null;                        
                    }
                }
                sw.Stop();
            }
            totalWatch.Stop();
            results = results.Distinct().ToList();
            identifier = string.Empty;
            foreach (var result in results)
            {
                identifier += result + Environment.NewLine;

            }
        }

        /// <summary>
        /// Returns nothing; its effect is whatever CollectRegionIntersections and
        /// CloseAllRsolutionGuideRegions do to fov and doc.
        /// </summary>
        public static void CollectRegions(FieldOfView fov, AxisCamera cam, Document doc, View3D view3D,  XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval)
        {
            try
            {


                var visibleResolutionGuide = fov.VisibleResolutionGuidesInOrder;
                var dirs = GetPoints(minVal, maxVal, interval, eyeplane, forwardplane);
                var cropBox = view3D.CropBox;
                dirs = simlifyVectors(dirs, 0.00008);

                Stopwatch totalWatch = new Stopwatch();
                totalWatch.Start();
               

                foreach (var dir in dirs)
                {
                    // This inner try confines a failure to one ray: the exception is logged and
                    // the loop moves on to the next direction.
                    try
                    {
                        Stopwatch sw = new Stopwatch();
                        sw.Start();

                        Line lineFov = Line.CreateUnbound(eyeplane, dir.Direction);                                               
                        ReferenceIntersector intersector = new ReferenceIntersector(view3D);
                        intersector.FindReferencesInRevitLinks = true;

                        var intersections = intersector.Find(lineFov.Origin, lineFov.Direction);
                        intersections = intersections.Where(a => a.Proximity > 0.001).OrderBy(a => a.Proximity).ToList();
                        // Hits arrive filtered and sorted nearest first, the same way as in the
                        // debug methods, together with the unbound ray and the camera's Panoramic
                        // flag.
                        CollectRegionIntersections(doc, fov, lineFov, intersections, cam.Panoramic);
                        sw.Stop();
                    }
                    catch (Exception e)
                    {
                        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        log.Error(e.Message ?? string.Empty);
                    }
                }
                // Runs once after the loop, so regions are closed only after every direction has
                // been passed in; a failure before the loop skips it and goes to the outer catch.
                fov.CloseAllRsolutionGuideRegions(doc);
                totalWatch.Stop();
            }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                // Only the message is logged, not the stack trace.
                log.Error("Failed collecting regions: " + ex.Message);
            }
        }

        /// <summary>
        /// Follows Debugritning step for step with the same outputs and the same distance order
        /// passed to ProcessIntersection, using pattern matching and ?? in place of nested
        /// branches.
        /// </summary>
        public static void DebugritningV2(FieldOfView fov, AxisCamera cam, Document doc, View3D view3D, double fovDistance, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval, List<XYZ> awaypoints, List<List<XYZ>> subregions, List<XYZ> awayPointsRed, double ClosenessToLineToBeRemoved)
        {
            List<string> results = new List<string>();
            List<XYZDirection> dirs = GetPoints(minVal, maxVal, interval, eyeplane, forwardplane);
            var cropBox = view3D.CropBox;
            dirs = simlifyVectors(dirs, 0.00008);

            Stopwatch totalWatch = new Stopwatch();
            totalWatch.Start();
            // Hold the open run of blocked rays between iterations, both null when no run is open.
            List<XYZ> nearPoints = null;
            List<XYZ> farPoints = null;
            foreach (var dir in dirs)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                Line lineFov = Line.CreateUnbound(eyeplane, dir.Direction);
                Line linePoint = Line.CreateUnbound(eyeplane, dir.Direction);
                double resolutionGuideDistance = double.NaN;
                double hitDistance = double.NaN;
                double redPointDistance = double.NaN;
                ReferenceIntersector intersector = new ReferenceIntersector(view3D);
                intersector.FindReferencesInRevitLinks = true;
                var intersections = intersector.Find(lineFov.Origin, lineFov.Direction);
                intersections = intersections.Where(a => a.Proximity > 0.001).OrderBy(a => a.Proximity).ToList();
                bool found = false;

                foreach (var hit in intersections)
                {
                    var reference = hit.GetReference();
                    var element = doc.GetElement(reference.ElementId);
                    if (element == null)
                        continue;

                    // The pattern match both tests for a link hit and binds the instance, so its
                    // link document can be read directly.
                    if (element is RevitLinkInstance linkInstance)
                    {
                        var linkDoc = linkInstance.GetLinkDocument();
                        var linkedElement = linkDoc.GetElement(reference.LinkedElementId);
                        if (linkedElement == null) continue;

                        ProcessIntersection(fov, ref resolutionGuideDistance, ref hitDistance, ref redPointDistance, ref found, hit, reference, linkedElement, true);
                    }
                    else
                    {
                        ProcessIntersection(fov, ref resolutionGuideDistance, ref hitDistance, ref redPointDistance, ref found, hit, reference, element, false);
                    }
                }

                XYZ closestPoint = null;
                if (!double.IsNaN(hitDistance) && hitDistance < fovDistance && Math.Abs(hitDistance) > doc.Application.ShortCurveTolerance)
                {
                    // A hit counts when no guide was found or the guide lies beyond the hit. This
                    // matches the guide test in Debugritning.
                    if (double.IsNaN(resolutionGuideDistance) || resolutionGuideDistance > hitDistance)
                    {
                        lineFov.MakeBound(0, hitDistance);
                        closestPoint = lineFov.GetEndPoint(1);
                    }
                }

                // Far end: fovDistance when no guide is nearer, else the guide distance, each used
                // only when it passes the short curve tolerance.
                if ((double.IsNaN(resolutionGuideDistance) || resolutionGuideDistance > fovDistance) && Math.Abs(fovDistance) > doc.Application.ShortCurveTolerance)
                {
                    lineFov.MakeBound(0, fovDistance);
                }
                else if (Math.Abs(resolutionGuideDistance) > doc.Application.ShortCurveTolerance)
                {
                    lineFov.MakeBound(0, resolutionGuideDistance);
                }

                XYZ point = lineFov.GetEndPoint(1);
                // An accepted hit takes the place of the far end as the away point.
                awaypoints.Add(closestPoint ?? point);

                if (!double.IsNaN(redPointDistance) && Math.Abs(redPointDistance) > doc.Application.ShortCurveTolerance)
                {
                    linePoint.MakeBound(0, redPointDistance);
                    awayPointsRed.Add(linePoint.GetEndPoint(1));
                }

                // Only rays with an accepted hit and Angle below maxVal extend the run; any other
                // ray closes it.
                if (closestPoint != null && dir.Angle < maxVal)
                {
                    if (nearPoints == null)
                    {
                        nearPoints = new List<XYZ>();
                        farPoints = new List<XYZ>();
                    }
                    nearPoints.Add(closestPoint);
                    farPoints.Add(point);
                }
                else if (nearPoints != null)
                {
                    // A run needs at least two rays to give an outline; shorter runs are dropped.
                    if (nearPoints.Count >= 2 && farPoints != null && farPoints.Count >= 2)
                    {
                        var region = new List<XYZ>();
                        // Near points run backwards and far points forwards, so three rays give
                        // n3, n2, n1, f1, f2, f3 as one loop.
                        nearPoints.Reverse();
                        region.AddRange(nearPoints);
                        region.AddRange(farPoints);
                        region = ClenupPointsList(doc, region, ClosenessToLineToBeRemoved);
                        subregions.Add(region);
                    }
                    // Resetting both lists lets the next blocked ray open a new run.
                    nearPoints = null;
                    farPoints = null;
                }
                sw.Stop();
            }
            totalWatch.Stop();
            results = results.Distinct().ToList();
            string identifier = string.Empty;
            foreach (var result in results)
            {
                identifier += result + Environment.NewLine;
            }
        }
    }
}
