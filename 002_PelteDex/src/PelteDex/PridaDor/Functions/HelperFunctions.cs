using PelteDex.PridaDor;
using PelteDex.Classes.RevitExtensions;
using PelteDex.Util;
using log4net;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {

        public static bool isSubZone(FieldOfView fov, Autodesk.Revit.DB.Element el, Autodesk.Revit.DB.Reference myref)
        {

            
            // Elements that are field-of-view or field-of-area objects are never sub-zones.
            if (IsFOVorFOA(el, myref))
            {
                return false;
            }

            if (fxz(fov, el))
            {
                return false;
            }

            // Settings are reloaded on every call so the current category choice is used.
            PelteDex.PluginSettings.Settings.Load();
            List<Autodesk.Revit.DB.BuiltInCategory> catList = PelteDex.PluginSettings.Settings.GetCollisionCategoriesSubZonesList2();
            // An empty or missing selection falls back to the default categories.
            if (catList == null || catList.Count == 0)
            {
                catList = GetDefaultSubZoneCategories();
            }
            // An element without a category can never match.
            if (el.Category == null)
            {
                return false;
            }
            // The BuiltInCategory value is compared as an integer with the category id.
            bool isInSelectedCategories = catList.Any((x) => (int)x == el.Category.Id.IntegerValue);
            if (isInSelectedCategories)
            {
                return true;
            }

          
            return false;

        }

        private static List<XYZDirection> SweepDirections(double minRayValue, double maxRayValue, double interval, Autodesk.Revit.DB.XYZ eyeplane, Autodesk.Revit.DB.XYZ forwardplane)
        {
            List<XYZDirection> resultList = new List<XYZDirection>();

            double angle = minRayValue;

            while (angle <= maxRayValue)
            {
                // The last step is snapped to maxRayValue so the sweep always ends exactly on the
                // edge, e.g. min 0, max 1.0, interval 0.3 gives 0, 0.3, 0.6, 1.0; the 0.9 step is
                // replaced rather than added.
                if (maxRayValue - angle < interval)
                    angle = maxRayValue;
                var line = Autodesk.Revit.DB.Line.CreateUnbound(eyeplane, forwardplane);
                // The axis is vertical through the eye point at Z = 0, so the direction turns in
                // plan while its Z part stays the same; the angle is in radians.
                Autodesk.Revit.DB.Transform rotation = Autodesk.Revit.DB.Transform.CreateRotationAtPoint(
                    new Autodesk.Revit.DB.XYZ(0, 0, 1), angle, new Autodesk.Revit.DB.XYZ(eyeplane.X, eyeplane.Y, 0));

                // Create a new line by applying the transformation
                Autodesk.Revit.DB.Line rotatedLine = (line.CreateTransformed(rotation) as Autodesk.Revit.DB.Line);

                // The angle travels with the direction so later code can compare it against
                // maxVal.
                resultList.Add(new XYZDirection(rotatedLine.Direction, angle));
                angle += interval;
            }
            return resultList;
        }

        private static List<XYZDirection> SimplifyDirections(List<XYZDirection> xyzDirectionsIn, double minDistanceAproxAngleDifference)
        {
            List<XYZDirection> failedList = new List<XYZDirection>();
            var simpPoints = xyzDirectionsIn.Select((di) => new Simplifynet.Point(di.Direction.X, di.Direction.Y, di.Direction.Z));
            SimplifyUtility3D simp = new SimplifyUtility3D();
            // Each unit direction is handled as a 3D point; points on nearly straight runs are
            // dropped and the returned list holds the input items that survive.
            List<Simplifynet.Point> approvedSimpleRays = simp.Simplify(simpPoints.ToArray(), minDistanceAproxAngleDifference, true);


            //Kolla inte distance, bara riktning
            foreach (var item in approvedSimpleRays)
            {
                var xu = new Autodesk.Revit.DB.XYZ(item.X, item.Y, item.Z);
                // Only the first input direction that matches a kept point is returned, and a kept
                // point with no match is skipped.
                var removedItem = xyzDirectionsIn.Where((di) => new Autodesk.Revit.DB.XYZ(di.Direction.X, di.Direction.Y, di.Direction.Z).IsAlmostEqualTo(xu)).FirstOrDefault();
                if (removedItem != null)
                {
                    failedList.Add(removedItem);
                }
            }

            return failedList;
        }

        /// <summary>
        /// Casts one ray per kept sweep direction and appends to the caller's lists: one away point
        /// per ray, a ground point when the tilted ray meets the cut height, and one outline for
        /// each run of two or more consecutive rays that have a red point.
        /// </summary>
        public static void Debugritning(FieldOfView fov, FenbeVo cam, Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View3D view3D, double fovDistance, Autodesk.Revit.DB.XYZ eyeplane, Autodesk.Revit.DB.XYZ forwardplane, double minVal, double maxVal, double interval, List<Autodesk.Revit.DB.XYZ> awaypoints, List<List<Autodesk.Revit.DB.XYZ>> subregions, List<Autodesk.Revit.DB.XYZ> awayPointsRed,
            double ClosenessToLineToBeRemoved)
        {

            var resolutionGuide = fov.FamilyInstance.Location as Autodesk.Revit.DB.LocationPoint;
            double FoVAngle = fov.Tilt * 180 / Math.PI;
            double FoVAngle2 = fov.FOVVerticalAngle * 180 / Math.PI;

            double minDistance = fov.ResolutionGuideDistanceMax;
            double angle = Math.Sin(Math.PI / 2 - fov.Tilt + fov.FOVVerticalAngle);
            List<Autodesk.Revit.DB.XYZ> FOVStart = null;
            List<Autodesk.Revit.DB.XYZ> FOVEnd = null;
            List<string> collisionTroubleMakers = new List<string>();

            List<XYZDirection> visibleRays = SweepDirections(minVal, maxVal, interval, eyeplane, forwardplane); //create rays
            var cropbox = view3D.CropBox;

            visibleRays = SimplifyDirections(visibleRays, 0.000080);

            Stopwatch rayWatch = new Stopwatch();
            rayWatch.Start();
            foreach (var item in visibleRays) //Check for collissions and change the awaypoints for the subregions
            {

                // The horizontal sweep direction is tilted down to the camera's view to find where
                // it meets the cut height; the result is a horizontal distance, so it is laid out
                // along the untilted ray in line2.
                Autodesk.Revit.DB.XYZ point3Ds = TiltedViewDirection(fov, item.Direction);
                double fovDistanceGroundRed = DistanceToCutPlane(resolutionGuide.Point, point3Ds.Normalize(), doc.ActiveView.GetCutHeight());



                Stopwatch sw1 = new Stopwatch();
                sw1.Start();
                Autodesk.Revit.DB.Line line = Autodesk.Revit.DB.Line.CreateUnbound(eyeplane, item.Direction); 
                // A second line is needed because MakeBound changes line in place; line2 stays
                // unbound for the ground point.
                Autodesk.Revit.DB.Line line2 = Autodesk.Revit.DB.Line.CreateUnbound(eyeplane, item.Direction);


                // NaN means "no hit yet" and is tested with double.IsNaN throughout, never with
                // ==.
                double minValue = double.NaN;
                double minValueRed = double.NaN;



                Autodesk.Revit.DB.ReferenceIntersector referenceIntersector = new Autodesk.Revit.DB.ReferenceIntersector(view3D);
                referenceIntersector.FindReferencesInRevitLinks = true;
                IList<Autodesk.Revit.DB.ReferenceWithContext> intersectors = referenceIntersector.Find(line.Origin, line.Direction);
                // Hits are sorted nearest-first so UpdateNearestObstacle sees them in distance
                // order; hits without a reference are dropped.
                intersectors = intersectors.Where((a) => a.GetReference() != null).OrderBy((a) => a.Proximity).ToList();
                bool isVisible = false;
                foreach (Autodesk.Revit.DB.ReferenceWithContext refWithContext in intersectors)
                {
                    Autodesk.Revit.DB.Reference currentRef = refWithContext.GetReference();


                    Autodesk.Revit.DB.Element foundElement = doc.GetElement(currentRef.ElementId);
                    if (foundElement == null)
                    {
                        continue;
                    }

                    // With FindReferencesInRevitLinks a hit in a linked model returns the link
                    // instance, and the real element has to be fetched from the link document by
                    // LinkedElementId.
                    if (foundElement is Autodesk.Revit.DB.RevitLinkInstance rl)
                    {
                        Autodesk.Revit.DB.Document linkDoc = rl.GetLinkDocument();
                        var linkedElement = linkDoc.GetElement(currentRef.LinkedElementId);
                        if (linkedElement == null)
                        {
                            continue;
                        }
                        UpdateNearestObstacle(fov, ref minValue, ref minValueRed, ref isVisible, refWithContext, currentRef, linkedElement, true);
                    }
                    else
                    {

                        UpdateNearestObstacle(fov, ref minValue, ref minValueRed, ref isVisible, refWithContext, currentRef, foundElement, false);

                    }
                }


                Autodesk.Revit.DB.XYZ LGSeenRed = null;
                //If the camera is blocked by an object before the max viewing angle, then there is a red edge
                //Sets the end point of the line to the hitlocation of the object
                //if it has collided, if it has then set the end of the line to this location
                if (!double.IsNaN(minValueRed) && minValueRed < fovDistance && Math.Abs(minValueRed) > doc.Application.ShortCurveTolerance)
                {
                    // A red point is kept only when the red hit lies inside fovDistance and in
                    // front of any seen blocker.
                    if (double.IsNaN(minValue)) //The first time it is null and should be assigned, then the secund time, we must check if the depth is larger than first time
                    {

                        line.MakeBound(0, minValueRed);
                        LGSeenRed = line.GetEndPoint(1);

                    }
                    else if (minValue > minValueRed)
                    {

                        line.MakeBound(0, minValueRed);
                        LGSeenRed = line.GetEndPoint(1);


                    }


                }
                //Ha kvar fovDistance som längsta synavstånd
                if ((double.IsNaN(minValue) || minValue > fovDistance) && Math.Abs(fovDistance) > doc.Application.ShortCurveTolerance)
                {
                    line.MakeBound(0, fovDistance);
                }
                else if (Math.Abs(minValue) > doc.Application.ShortCurveTolerance)
                {
                    line.MakeBound(0, minValue);
                }
                //Here we can contruct the closet seen point on the line that we created near the start but we moved it if a occlution appeared
                Autodesk.Revit.DB.XYZ LGSeen = line.GetEndPoint(1);
                // Each ray adds exactly one away point, the red point when there is one and the
                // seen end otherwise.
                if (LGSeenRed == null)
                {
                    awaypoints.Add(LGSeen);
                }
                else
                {
                    awaypoints.Add(LGSeenRed);
                }

                //If it exists, the away from bottom part of Red Line, just a little red tip at bottom of the FOV construction
                //The angle of the line to the fieldofview is projectured down to the 3dCutPlane, angular distance (maximum visible distance-1.0 unit length?)
                //Projectets the tip of the Red line to the bottom, simply tells the distance to the first occlution on the way down to the visionplane,
                if (!double.IsNaN(fovDistanceGroundRed) && Math.Abs(fovDistanceGroundRed) > doc.Application.ShortCurveTolerance)
                {
                    line2.MakeBound(0, fovDistanceGroundRed);
                    Autodesk.Revit.DB.XYZ Red = line2.GetEndPoint(1);
                    awayPointsRed.Add(Red);
                }




                //Starts drawing the circle part of the red line  (Hittad red), If the item ray that we are on, is smaller than the max then we can draw the red edge
                //If Hittade_red has value, the minvalue must be closer than the maximum viewing distance and we are closer than the minangle
                if (LGSeenRed != null && item.Angle < maxVal)
                {

                    if (FOVStart == null)
                    {
                        FOVStart = new List<Autodesk.Revit.DB.XYZ>();

                        FOVEnd = new List<Autodesk.Revit.DB.XYZ>();

                    }



                    FOVStart.Add(LGSeenRed);
                    FOVEnd.Add(LGSeen);

                }
                else
                {
                    if (FOVStart != null)
                    {
                        // A run of fewer than two rays cannot span an area, so it is dropped, and
                        // the reset below still runs.
                        if (FOVStart.Count >= 2 && FOVEnd != null && FOVEnd.Count >= 2)
                        {

                            List<Autodesk.Revit.DB.XYZ> points = new List<Autodesk.Revit.DB.XYZ>();

                            // Start points are reversed so the outline runs back along the red
                            // edge and then out along the seen edge, e.g. S1,S2,S3 and E1,E2,E3
                            // become S3,S2,S1,E1,E2,E3, one loop that does not cross itself.
                            FOVStart.Reverse();
                            points.AddRange(FOVStart);
                            points.AddRange(FOVEnd);


                            points = ClenupPointsList(doc, points, ClosenessToLineToBeRemoved);



                            subregions.Add(points);




                        }
                        // Both lists are reset together so the next run of blocked rays starts a
                        // new outline.
                        FOVStart = null;
                        FOVEnd = null;

                    }
                }

                sw1.Stop();
            }
            rayWatch.Stop();


            collisionTroubleMakers = collisionTroubleMakers.Distinct().ToList();

            string meesage = string.Empty;
            foreach (var item in collisionTroubleMakers)
            {
                meesage += item + Environment.NewLine;

            }


        }

        /// <summary>
        /// Each ray's hits are handed to UpdateResolutionGuides, and the regions on fov are closed
        /// once after the whole sweep.
        /// </summary>
        public static void CollectRegions(FieldOfView fov, FenbeVo cam, Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View3D view3D, 

            Autodesk.Revit.DB.XYZ eyeplane, Autodesk.Revit.DB.XYZ forwardplane, double minVal, double maxVal, 

            double interval)
        {
            try
            {




               

                List<XYZDirection> visibleRays = SweepDirections(minVal, maxVal, interval, eyeplane, forwardplane); //create rays

                 _=fov.VisibleResolutionGuidesInOrder;


                List<XYZDirection> visibleRays2 = SimplifyDirections(visibleRays, 0.000080);
                var cropbox = view3D.CropBox;


           

            Stopwatch rayWatch = new Stopwatch();
            rayWatch.Start();
            foreach (var item in visibleRays2) //Check for collissions and change the awaypoints for the subregions
            {
                // A failing ray is logged and the sweep goes on with the next one.
                try
                {
                    Stopwatch sw1 = new Stopwatch();
                    sw1.Start();

                    Autodesk.Revit.DB.Line line = Autodesk.Revit.DB.Line.CreateUnbound(eyeplane, item.Direction);
                  

                    Autodesk.Revit.DB.ReferenceIntersector referenceIntersector = new Autodesk.Revit.DB.ReferenceIntersector(view3D);
                    referenceIntersector.FindReferencesInRevitLinks = true;
                    IList<Autodesk.Revit.DB.ReferenceWithContext> intersectors = referenceIntersector.Find(line.Origin, line.Direction);
                    intersectors = intersectors.Where((a) => a.GetReference() != null).OrderBy((a) => a.Proximity).ToList();


                    //Lägg till i FOV

                    UpdateResolutionGuides(doc, fov, line, intersectors, cam.Panoramic);




                    sw1.Stop();
                }
                catch (Exception ex)
                {


                    ILog log4net = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log4net.Error(ex.Message ?? string.Empty);
                }


            }
            rayWatch.Stop();

            // Closing happens after the loop so every ray has added its hits first.
            fov.CloseAllRsolutionGuideRegions(doc);



        }
            catch (Exception ex)
            {

                ILog log4net = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log4net.Error("Error in Collecting regions" + ex.Message);
            }
        }

        /// <summary>
        /// Same per-ray logic and output as Debugritning.
        /// </summary>
        public static void DebugritningV2(FieldOfView fov, FenbeVo cam, Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View3D view3D, double fovDistance, Autodesk.Revit.DB.XYZ eyeplane, Autodesk.Revit.DB.XYZ forwardplane, double minVal, double maxVal,
          double interval, List<Autodesk.Revit.DB.XYZ> awaypoints, List<List<Autodesk.Revit.DB.XYZ>> subregions, List<Autodesk.Revit.DB.XYZ> awayPointsRed, double ClosenessToLineToBeRemoved)
        {

            var resolutionGuide = fov.FamilyInstance.Location as Autodesk.Revit.DB.LocationPoint;

            List<Autodesk.Revit.DB.XYZ> FOVStart = null;
            List<Autodesk.Revit.DB.XYZ> FOVEnd = null;
            List<string> collisionTroubleMakers = new List<string>();

            List<XYZDirection> visibleRays = SweepDirections(minVal, maxVal, interval, eyeplane, forwardplane); //create rays
            var cropbox = view3D.CropBox;

            visibleRays = SimplifyDirections(visibleRays, 0.000080);

            Stopwatch rayWatch = new Stopwatch();
            rayWatch.Start();
            foreach (var item in visibleRays) //Check for collissions and change the awaypoints for the subregions
            {

                Autodesk.Revit.DB.XYZ point3Ds = TiltedViewDirection(fov, item.Direction);
                double fovDistanceGroundRed = DistanceToCutPlane(resolutionGuide.Point, point3Ds.Normalize(), doc.ActiveView.GetCutHeight());



                Stopwatch sw1 = new Stopwatch();
                sw1.Start();
                Autodesk.Revit.DB.Line line = Autodesk.Revit.DB.Line.CreateUnbound(eyeplane, item.Direction);
                Autodesk.Revit.DB.Line line2 = Autodesk.Revit.DB.Line.CreateUnbound(eyeplane, item.Direction);


                double minValue = double.NaN;
                double minValueRed = double.NaN;



                Autodesk.Revit.DB.ReferenceIntersector referenceIntersector = new Autodesk.Revit.DB.ReferenceIntersector(view3D);
                referenceIntersector.FindReferencesInRevitLinks = true;
                IList<Autodesk.Revit.DB.ReferenceWithContext> intersectors = referenceIntersector.Find(line.Origin, line.Direction);
                intersectors = intersectors.Where((a) => a.GetReference() != null).OrderBy((a) => a.Proximity).ToList();
                bool isVisible = false;
                foreach (Autodesk.Revit.DB.ReferenceWithContext refWithContext in intersectors)
                {
                    Autodesk.Revit.DB.Reference currentRef = refWithContext.GetReference();


                    Autodesk.Revit.DB.Element foundElement = doc.GetElement(currentRef.ElementId);
                    if (foundElement == null)
                    {
                        continue;
                    }

                    if (foundElement is Autodesk.Revit.DB.RevitLinkInstance rl)
                    {
                        Autodesk.Revit.DB.Document linkDoc = rl.GetLinkDocument();
                        var linkedElement = linkDoc.GetElement(currentRef.LinkedElementId);
                        if (linkedElement == null)
                        {
                            continue;
                        }
                        UpdateNearestObstacle(fov, ref minValue, ref minValueRed, ref isVisible, refWithContext, currentRef, linkedElement, true);
                    }
                    else
                    {

                        UpdateNearestObstacle(fov, ref minValue, ref minValueRed, ref isVisible, refWithContext, currentRef, foundElement, false);

                    }


                }


                Autodesk.Revit.DB.XYZ LGSeenRed = null;
                //If the camera is blocked by an object before the max viewing angle, then there is a red edge
                //Sets the end point of the line to the hitlocation of the object
                //if it has collided, if it has then set the end of the line to this location
                if (!double.IsNaN(minValueRed) && minValueRed < fovDistance && Math.Abs(minValueRed) > doc.Application.ShortCurveTolerance)
                {
                    if (double.IsNaN(minValue)) //The first time it is null and should be assigned, then the secund time, we must check if the depth is larger than first time
                    {

                        line.MakeBound(0, minValueRed);
                        LGSeenRed = line.GetEndPoint(1);

                    }
                    else if (minValue > minValueRed)
                    {

                        line.MakeBound(0, minValueRed);
                        LGSeenRed = line.GetEndPoint(1);


                    }


                }
                //Ha kvar fovDistance som längsta synavstånd
                if ((double.IsNaN(minValue) || minValue > fovDistance) && Math.Abs(fovDistance) > doc.Application.ShortCurveTolerance)
                {
                    line.MakeBound(0, fovDistance);
                }
                else if (Math.Abs(minValue) > doc.Application.ShortCurveTolerance)
                {
                    line.MakeBound(0, minValue);
                }
                //Here we can contruct the closet seen point on the line that we created near the start but we moved it if a occlution appeared
                Autodesk.Revit.DB.XYZ LGSeen = line.GetEndPoint(1);
                if (LGSeenRed == null)
                {
                    awaypoints.Add(LGSeen);
                }
                else
                {
                    awaypoints.Add(LGSeenRed);
                }

                //If it exists, the away from bottom part of Red Line, just a little red tip at bottom of the FOV construction
                //The angle of the line to the fieldofview is projectured down to the 3dCutPlane, angular distance (maximum visible distance-1.0 unit length?)
                //Projectets the tip of the Red line to the bottom, simply tells the distance to the first occlution on the way down to the visionplane,
                if (!double.IsNaN(fovDistanceGroundRed) && Math.Abs(fovDistanceGroundRed) > doc.Application.ShortCurveTolerance)
                {
                    line2.MakeBound(0, fovDistanceGroundRed);
                    Autodesk.Revit.DB.XYZ Red = line2.GetEndPoint(1);
                    awayPointsRed.Add(Red);
                }




                //Starts drawing the circle part of the red line  (Hittad red), If the item ray that we are on, is smaller than the max then we can draw the red edge
                //If Hittade_red has value, the minvalue must be closer than the maximum viewing distance and we are closer than the minangle
                if (LGSeenRed != null && item.Angle < maxVal)
                {

                    if (FOVStart == null)
                    {
                        FOVStart = new List<Autodesk.Revit.DB.XYZ>();

                        FOVEnd = new List<Autodesk.Revit.DB.XYZ>();

                    }



                    FOVStart.Add(LGSeenRed);
                    FOVEnd.Add(LGSeen);

                }
                else
                {
                    if (FOVStart != null)
                    {
                        if (FOVStart.Count >= 2 && FOVEnd != null && FOVEnd.Count >= 2)
                        {

                            List<Autodesk.Revit.DB.XYZ> points = new List<Autodesk.Revit.DB.XYZ>();

                            FOVStart.Reverse();
                            points.AddRange(FOVStart);
                            points.AddRange(FOVEnd);


                            points = ClenupPointsList(doc, points, ClosenessToLineToBeRemoved);



                            subregions.Add(points);




                        }
                        FOVStart = null;
                        FOVEnd = null;

                    }
                }

                sw1.Stop();
            }
            rayWatch.Stop();


            collisionTroubleMakers = collisionTroubleMakers.Distinct().ToList();

            string meesage = string.Empty;
            foreach (var item in collisionTroubleMakers)
            {
                meesage += item + Environment.NewLine;

            }


        }

        private static double ScaleToHorizontal(double distance, Autodesk.Revit.DB.XYZ direction)
        {
            double z = direction.Z;
            // For a unit direction this is the horizontal share of its length, e.g. Z 0.6 gives
            // 0.8, so 10 becomes 8; Max keeps a Z rounded just past 1 from giving NaN.
            double sinTheta = Math.Sqrt(Math.Max(0.0, 1.0 - z * z));
            double dist = distance * sinTheta;

            return dist;
        }
        /// <summary>
        /// Returns the horizontal distance from rayStart to where the ray meets Z = groundZ, or 0
        /// when the ray is nearly level or the plane lies behind; scaling rayDir leaves the result
        /// unchanged, e.g. start Z 3, direction (0.6, 0, -0.8), groundZ 0 gives t 3.75 and 2.25.
        /// </summary>
        private static double DistanceToCutPlane(Autodesk.Revit.DB.XYZ rayStart, Autodesk.Revit.DB.XYZ rayDir, double groundZ)
        {
            const double eps = 1e-9;

            if (Math.Abs(rayDir.Z) < eps)
                return 0.0; // nästan horisontell → ingen meningsfull markträff

            double t = (groundZ - rayStart.Z) / rayDir.Z;
            if (t < 0.0)
                return 0.0; // träffar marken bakåt

            double x = rayDir.X * t;
            double y = rayDir.Y * t;

            return Math.Sqrt(x * x + y * y);
        }
        private static Autodesk.Revit.DB.XYZ TiltedViewDirection(FieldOfView self, Autodesk.Revit.DB.XYZ direction)
        {
            double angle = 0;
            // A mirrored instance is tilted the other way.
            if (self.FamilyInstance.Mirrored)
            {
                angle = self.Tilt * -1.0;
            }
            else
            {
                angle = self.Tilt;
            }
            var midP = direction;
            // Edge case: no input
            if (midP == null)
                return Autodesk.Revit.DB.XYZ.BasisY;


            var flat = new Autodesk.Revit.DB.XYZ(midP.X, midP.Y, 0.0);

            // If direction is purely vertical, flat will be zero
            if (flat.GetLength() < 1e-9)
                return midP.Normalize();

            flat = flat.Normalize();

            // Right vector (perpendicular to flat in horizontal plane)
            var right = flat.CrossProduct(Autodesk.Revit.DB.XYZ.BasisZ);

            if (right.GetLength() < 1e-9)
                return midP.Normalize();

            right = right.Normalize();

            var angle2 = self.FOVVerticalAngle;

            // A zero vertical angle returns the direction untilted, whatever the tilt.
            if (Math.Abs(angle2) < 1e-9)
                return midP.Normalize();

            // Rotate around the horizontal axis
            var rotation = Autodesk.Revit.DB.Transform.CreateRotation(right, -angle2 + -angle);

            var vertNormalized = rotation.OfVector(midP).Normalize();

            return vertNormalized;
        }
    }
}
