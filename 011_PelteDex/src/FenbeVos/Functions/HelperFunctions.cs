/*
 * Casts rays from an eye point across a fan of directions in a 3D view and turns the Revit hits
 * along each ray into guide geometry. Each public method builds the directions with
 * GetListXYZDirections, thins them with SimplifyList, then queries the view with
 * ReferenceIntersector, resolving hits in linked models to the elements inside the linked
 * document. Debugritning and DebugritningV2 pass every hit to
 * ExtractBBInformationIfItIsInAnCorrectregion, which updates per-ray distances by reference. From
 * those distances they fill the caller's away-point, red-point and subregion lists. CollectRegions
 * instead hands each ray's hits to DrawHostinData and then closes the field of view's guide
 * regions.
 */
using Autodesk.Revit.DB;
using PelteDex.FenbeVos.UI;
using AddinUtilities;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using PelteDex.FenbeVos.Financials;
using log4net;
using System.Reflection;
using PelteDex.FenbeVos.Info;

namespace PelteDex.FenbeVos.Functions
{

    public static partial class HelperFunctions
    {


        /// <summary>
        /// Thins a fan of directions by simplifying their direction vectors as a 3D polyline with
        /// tolerance epsilon. Each kept point is then mapped back to the first input entry that
        /// DirectionsAreEqual matches, so the result holds the original XYZDirection objects and
        /// their Angle values. Points with no match are dropped, and if two inputs share a
        /// direction the first one is returned each time.
        /// </summary>
        private static List<XYZDirection> SimplifyList(List<XYZDirection> list, double epsilon)
        {
            var newlist = new List<XYZDirection>();

            // Only the vector part goes through simplification; the Angle is recovered by the
            // lookup below, which scans the whole input list once per kept point.
            var points = list.Select(di => new Simplifynet.Point(di.Direction.X, di.Direction.Y, di.Direction.Z)).ToArray();
            var simplifyUtility3D = new SimplifyUtility3D();
            var simplified = simplifyUtility3D.Simplify(points, epsilon, true);

            foreach (var p in simplified)
            {
                var ourCoord = new XYZ(p.X, p.Y, p.Z);
                var d = list.Where(di => DirectionsAreEqual(di.Direction, ourCoord)).FirstOrDefault(); 
                var found = d != null;
              
                if (found)
                {
                    newlist.Add(d);
                }
            }

            return newlist;
        }


        /// <summary>
        /// For each direction, shoots a ray from eyeplane and appends to three caller-owned lists.
        /// awaypoints gets one point per ray and awayPointsRed gets a point where a red distance
        /// was found. subregions gets point rings for runs of consecutive rays that hit something
        /// within fovDistance. The lists are appended to, never cleared, so the caller controls
        /// their contents between calls.
        /// </summary>
        public static void Debugritning(FieldOfView fov, FenbeVo cam, Document doc, View3D view3D, double fovDistance, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal,double interval, List<XYZ> awaypoints, List<List<XYZ>> subregions, List<XYZ> awayPointsRed,double ClosenessToLineToBeRemoved)
        {
            Line linje;
            
            XYZDirection myXYZ;
            double distance = fovDistance;//meter, hur långt framför kameran, har testat coord grid rutan runt huset
            // These stay null between runs; null means no subregion is being collected for the
            // current stretch of directions.
            List<XYZ> subregionAwayPoints = null;
            List<XYZ> subregionBluePoints = null;

            List<string> debug = new();
            
            List<XYZDirection> directions = GetListXYZDirections(minVal, maxVal, interval, eyeplane, forwardplane);
            var cropBox = view3D.CropBox;

            // Thinning happens before any ray is cast, so fewer intersector queries run; kept
            // entries still carry their Angle for the maxVal test below.
            directions = SimplifyList(directions, 0.00008);

            Stopwatch stopwatch00A = new Stopwatch();
            stopwatch00A.Start();

            foreach (var angle in directions)
            {
                Stopwatch stopwatch00B = new Stopwatch();
                stopwatch00B.Start();

                myXYZ = angle;

                linje = Line.CreateUnbound(eyeplane, myXYZ.Direction);
                // A second line on the same ray serves the red point, because linje gets bounded
                // below and its end point is reused.
                var brickLine = Line.CreateUnbound(eyeplane, myXYZ.Direction);

                // NaN marks that no value was found; every comparison with NaN is false, so a ray
                // with no qualifying hit fails the green test below.
                double closestDist = double.NaN;
                double closestDistRed = double.NaN;
                double maxDistAhead = double.NaN;

                //Looking through Revit Links - not supported before Revit 2022
                var referenceIntersector = new ReferenceIntersector(view3D);
                // Lets the ray report hits inside linked models; those arrive as references to the
                // RevitLinkInstance and are resolved below.
                referenceIntersector.FindReferencesInRevitLinks = true;

                var references = referenceIntersector.Find(linje.Origin, linje.Direction);

                // Hits at the eye point are dropped and the rest are ordered nearest first, so the
                // shared distances are updated in order along the ray.
                references = references.Where(a => a.Proximity > 0).OrderBy(a => a.Proximity).ToList();

                bool found = false;

                foreach (var rf in references)
                {
                    var r = rf.GetReference();
                    //References from Revit Link
                    var element = doc.GetElement(r.ElementId);

                    if (element == null)
                    {
                        continue;
                    }

                    // A hit on a link instance is replaced by the element inside the linked
                    // document, looked up with LinkedElementId; hits whose element can't be
                    // resolved are skipped.
                    var linkinstance = element as RevitLinkInstance;

                    if (linkinstance != null)
                    {
                        var document = linkinstance.GetLinkDocument();
                        var linkElement = document.GetElement(r.LinkedElementId);

                        if (linkElement == null)
                        {
                            continue;
                        }

                        // The ref arguments accumulate over all hits of this ray; the last
                        // argument says whether the element came from a link.
                        ExtractBBInformationIfItIsInAnCorrectregion(fov, ref maxDistAhead, ref closestDist, ref closestDistRed, ref found, rf, r, linkElement, true);
                    }
                    else
                    {
                        ExtractBBInformationIfItIsInAnCorrectregion(fov, ref maxDistAhead, ref closestDist, ref closestDistRed, ref found, rf, r, element, false);
                    }
                }
                


                //Grönt i guiden!
                XYZ gronVektor = null;

                //Kolla ner & framåt max X meter längst linjen, om ingen punkt nås genom detta så ska fov guid skapas

                if (closestDist < distance && Math.Abs(closestDist) > doc.Application.ShortCurveTolerance)
                    {
                    // The green point sits at closestDist along the ray. It is set only when
                    // closestDist is below fovDistance and above the short curve tolerance, and
                    // only when no maxDistAhead limit exists or that limit lies beyond it.
                    // Example: fovDistance 10, closestDist 4 and maxDistAhead 3 give no green
                    // point, while maxDistAhead 6 gives one 4 units out.
                    if(double.IsNaN(maxDistAhead))
                    {
                        linje.MakeBound(0.0, closestDist);
                        gronVektor = linje.GetEndPoint(1);
                    }else
                    {
                        if (maxDistAhead > closestDist)
                        {
                            linje.MakeBound(0.0, closestDist);
                            gronVektor = linje.GetEndPoint(1);
                        }
                   
                    }
                        


                    }

                // The blue end is bounded at fovDistance unless maxDistAhead is a shorter limit,
                // in which case it stops there. Example: fovDistance 10 with maxDistAhead NaN or
                // 12 bounds at 10, while maxDistAhead 7 bounds at 7.
                if ((double.IsNaN(maxDistAhead) || maxDistAhead > distance) && Math.Abs(distance) > doc.Application.ShortCurveTolerance)
                {
                    linje.MakeBound(0.0, distance);                                //Blå vektor slappnar av för att visa FOV distance
                }
                else if (Math.Abs(maxDistAhead) > doc.Application.ShortCurveTolerance)  //Blå vektor max längden ska ritas in
                {
                    linje.MakeBound(0.0, maxDistAhead);
                }


                var blaVektor = linje.GetEndPoint(1);


                // Each ray that reaches this point adds one away point: the green point when there
                // is one, otherwise the blue end.
                if (gronVektor == null)
                {
                    awaypoints.Add(blaVektor);
                }
                else
                {
                    awaypoints.Add(gronVektor);
                }

             

                // The red point is measured on its own line, so it does not depend on the bounds
                // already set on linje.
                if (!double.IsNaN(closestDistRed) && Math.Abs(closestDistRed) > doc.Application.ShortCurveTolerance)
                {
                    brickLine.MakeBound(0.0, closestDistRed);

                    var rodVektor = brickLine.GetEndPoint(1);

                    //Debug
                    awayPointsRed.Add(rodVektor);

                }



                // Consecutive rays with a green point and Angle below maxVal form one run,
                // collecting green and blue points side by side.
                if (gronVektor != null && myXYZ.Angle < maxVal)
                {
                    if (subregionAwayPoints == null)
                    {
                        subregionAwayPoints = new List<XYZ>();
                        subregionBluePoints = new List<XYZ>();
                    }

                    subregionAwayPoints.Add(gronVektor);
                    subregionBluePoints.Add(blaVektor);
                }
                else if (subregionAwayPoints != null)
                {
                    // The first ray that breaks the run closes it. With at least two points on
                    // each side, the reversed greens are followed by the blues. Example: greens
                    // G1,G2,G3 and blues B1,B2,B3 give G3,G2,G1,B1,B2,B3, which ClenupPointsList
                    // then processes with ClosenessToLineToBeRemoved.
                    if (subregionAwayPoints.Count >= 2 && subregionBluePoints != null && subregionBluePoints.Count >= 2)
                    {
                        var subregion = new List<XYZ>();
                        subregionAwayPoints.Reverse();
                        subregion.AddRange(subregionAwayPoints);
                        subregion.AddRange(subregionBluePoints);
                        subregion = ClenupPointsList(doc, subregion, ClosenessToLineToBeRemoved);
                        subregions.Add(subregion);
                    }

                    // Resetting to null ends the run, and shorter runs are discarded. A run still
                    // open after the last direction is not added to subregions.
                    subregionAwayPoints = null;
                    subregionBluePoints = null;
                }


                //time
                stopwatch00B.Stop();

            }


            stopwatch00A.Stop();

            debug = debug.Distinct().ToList();
            string parse = string.Empty;
            foreach (var c in debug)
            {
                parse += c + Environment.NewLine;
            }
        }
        


	/// <summary>
	/// For each simplified direction, casts a ray through the view and hands its sorted hits, with
	/// the camera's Panoramic flag, to DrawHostinData. A failure on one ray is logged and the loop
	/// moves on to the next. CloseAllRsolutionGuideRegions runs only after the loop completes, so
	/// an exception outside the per-ray block skips it and is logged by the outer handler.
	/// </summary>
	public static void CollectRegions(
			FieldOfView fov, FenbeVo cam, Document doc, View3D view3D, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval)
		{
			try
			{
				var categoriesToExtract = fov.VisibleResolutionGuidesInOrder;

				//Get the directions for the FOV Horizontal Regions
				List<XYZDirection> directions = GetListXYZDirections(minVal, maxVal, interval, eyeplane, forwardplane);
				var cropBox = view3D.CropBox;
                                               

                //Simplyfies the list? Advantage is not tested yet. 0.00008, and 0.0001 showed identical results.
				directions = SimplifyList(directions, 0.00008);

				Stopwatch stopwatch00A = new Stopwatch();
				stopwatch00A.Start();

				foreach (var angle in directions)
				{
                    //Collects hosting and gooting data for all geomotry in the FOV.
					try
					{
						Stopwatch stopwatch01 = new Stopwatch();
						stopwatch01.Start();

						var linje = Line.CreateUnbound(eyeplane, angle.Direction);

						var referenceIntersector = new ReferenceIntersector(view3D);
						referenceIntersector.FindReferencesInRevitLinks = true;

						var references = referenceIntersector.Find(linje.Origin, linje.Direction);
						// Hits at the eye point are dropped and the rest are ordered nearest
						// first, the order in which DrawHostinData receives them.
						references = references.Where(a => a.Proximity > 0).OrderBy(a => a.Proximity).ToList();

                        DrawHostinData(doc, fov, linje, references, cam.Panoramic);
						stopwatch01.Stop();
					}
					catch(Exception ex)
					{
						// The logger is looked up on each failure, and only the exception message
						// is written, without the stack trace.
						var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
						log.Error(ex.Message ?? string.Empty);
					}
					
				}
				

				//Remove the bounding boxes and buttons.
				fov.CloseAllRsolutionGuideRegions(doc);

				stopwatch00A.Stop();
			}
			catch (Exception ex)
			{

				var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
				log.Error("error:" + ex.Message);

			}
		}

        /// <summary>
        /// Does the same ray casting and list filling as Debugritning, with the link check written
        /// as a pattern match. The caller's awaypoints, awayPointsRed and subregions lists are
        /// appended to in the same order.
        /// </summary>
        public static void DebugritningV2(
			FieldOfView fov, FenbeVo cam, Document doc, View3D view3D, double fovDistance, XYZ eyeplane, XYZ forwardplane, double minVal, double maxVal, double interval, List<XYZ> awaypoints, List<List<XYZ>> subregions, List<XYZ> awayPointsRed, double ClosenessToLineToBeRemoved)
		{
			Line linje;

			XYZDirection myXYZ;
			double distance = fovDistance;//meter
			List<XYZ> subregionAwayPoints = null;
			List<XYZ> subregionBluePoints = null;

			List<string> debug = new();

			List<XYZDirection> directions = GetListXYZDirections(minVal, maxVal, interval, eyeplane, forwardplane);
			var cropBox = view3D.CropBox;

			directions = SimplifyList(directions, 0.00008);

			Stopwatch stopwatch00A = new Stopwatch();
			stopwatch00A.Start();

			foreach (var angle in directions)
			{
				Stopwatch stopwatch00B = new Stopwatch();
				stopwatch00B.Start();

				myXYZ = angle;

				linje = Line.CreateUnbound(eyeplane, myXYZ.Direction);
				var brickLine = Line.CreateUnbound(eyeplane, myXYZ.Direction);

				double closestDist = double.NaN;
				double closestDistRed = double.NaN;
				double maxDistAhead = double.NaN;

				//Looking through Revit Links - not supported before Revit 2022
				var referenceIntersector = new ReferenceIntersector(view3D);
				referenceIntersector.FindReferencesInRevitLinks = true;

				var references = referenceIntersector.Find(linje.Origin, linje.Direction);

                references = references.Where(a => a.Proximity > 0).OrderBy(a => a.Proximity).ToList();

                bool found = false;
                 
				foreach (var rf in references)
				{
					var r = rf.GetReference();
					//References from Revit Link
					var element = doc.GetElement(r.ElementId);

					if (element == null)
					{
						continue;
					}

					// The pattern match both tests for a link instance and binds it, so only link
					// hits go through the linked document lookup.
					if (element is RevitLinkInstance linkinstance)
					{
                        
                        Document document = linkinstance.GetLinkDocument();
                        var reference = r.LinkedElementId;

						var linkElement = document.GetElement(reference);

                        if (linkElement == null)
                        {
                            continue;
                        }

                        ExtractBBInformationIfItIsInAnCorrectregion(fov, ref maxDistAhead, ref closestDist, ref closestDistRed, ref found, rf, r, linkElement, true);
                    }
                    else
                    {
                        ExtractBBInformationIfItIsInAnCorrectregion(fov, ref maxDistAhead, ref closestDist, ref closestDistRed, ref found, rf, r, element, false);
                    }
                }






				//Grönt i guiden!
				XYZ gronVektor = null;

				//Kolla ner & framåt max X meter längst linjen, om ingen punkt nås genom detta så ska fov guid skapas
				if (closestDist < distance && Math.Abs(closestDist) > doc.Application.ShortCurveTolerance)
				{
					// A green point is set only when no ahead limit exists or that limit lies past
					// closestDist. Otherwise gronVektor stays null and the ray contributes its
					// blue end instead.
					if (double.IsNaN(maxDistAhead))
					{
						linje.MakeBound(0.0, closestDist);
						gronVektor = linje.GetEndPoint(1);
					}
					else
					{
						if (maxDistAhead > closestDist)
						{
							linje.MakeBound(0.0, closestDist);
							gronVektor = linje.GetEndPoint(1);
						}

					}



				}

				// Bounds at fovDistance when nothing limits the ray ahead or the limit is farther,
				// otherwise at maxDistAhead. Example: fovDistance 8 and maxDistAhead 5 give a blue
				// end 5 units out.
				if ((double.IsNaN(maxDistAhead) || maxDistAhead > distance) && Math.Abs(distance) > doc.Application.ShortCurveTolerance)
				{
					linje.MakeBound(0.0, distance);                                //Blå vektor slappnar av för att visa FOV distance
				}
				else if (Math.Abs(maxDistAhead) > doc.Application.ShortCurveTolerance)  //Blå vektor max längden ska ritas in
				{
					linje.MakeBound(0.0, maxDistAhead);
				}


				var blaVektor = linje.GetEndPoint(1);


				if (gronVektor == null)
				{
					awaypoints.Add(blaVektor);
				}
				else
				{
					awaypoints.Add(gronVektor);
				}



				// The red point comes from brickLine, which is still unbound here, so it is
				// independent of the green and blue bounds.
				if (!double.IsNaN(closestDistRed) && Math.Abs(closestDistRed) > doc.Application.ShortCurveTolerance)
				{
					brickLine.MakeBound(0.0, closestDistRed);

					var rodVektor = brickLine.GetEndPoint(1);

					//Debug
					awayPointsRed.Add(rodVektor);

				}



				// A run continues while rays have a green point and an Angle below maxVal; a ray
				// at maxVal itself ends it.
				if (gronVektor != null && myXYZ.Angle < maxVal)
				{
					if (subregionAwayPoints == null)
					{
						subregionAwayPoints = new List<XYZ>();
						subregionBluePoints = new List<XYZ>();
					}

					subregionAwayPoints.Add(gronVektor);
					subregionBluePoints.Add(blaVektor);
				}
				else if (subregionAwayPoints != null)
				{
					if (subregionAwayPoints.Count >= 2 && subregionBluePoints != null && subregionBluePoints.Count >= 2)
					{
						var subregion = new List<XYZ>();
						// A green point is always nearer than its blue end, so reversing the
						// greens makes the ring walk back along the near edge and forward along
						// the far edge as one outline.
						subregionAwayPoints.Reverse();
						subregion.AddRange(subregionAwayPoints);
						subregion.AddRange(subregionBluePoints);
						subregion = ClenupPointsList(doc, subregion, ClosenessToLineToBeRemoved);
						subregions.Add(subregion);
					}

					subregionAwayPoints = null;
					subregionBluePoints = null;
				}


				//time
				stopwatch00B.Stop();

			}


			stopwatch00A.Stop();

			debug = debug.Distinct().ToList();
			string parse = string.Empty;
			foreach (var c in debug)
			{
				parse += c + Environment.NewLine;
			}

		}
	}
}
