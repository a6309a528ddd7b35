/*
 * Casts a ray through a 3D view and turns each element it hits into typed points of interest with
 * their hit point and distance along the ray. Hit surfaces whose graphics style carries the
 * resolution-guide or field-of-view label are recorded under that label. Elements in structural or
 * architectural host categories become obstacles, and family instances in opening or panel
 * categories become sub-zones. The list is kept sorted by proximity, so the query methods can pick
 * nearest and farthest entries with First and Last.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
	public class InterferanceXRay
	{
		/// <summary>
		/// Keeps every instance built through the ray-casting constructor, so PointsOfInterest
		/// always comes from a ray cast.
		/// </summary>
		private InterferanceXRay() { }

		/// <summary>
		/// Holds the fovDistance given to the constructor.
		/// </summary>
		private double fMaxRange;

		public List<PointOfInterest> PointsOfInterest { get; set; } = new List<PointOfInterest>();

		public InterferanceXRay(View3D view3D, Line ln, double fovDistance)
		{
			Element eInt;
			var document = view3D.Document;


			SetMaxRange(fovDistance);

			var referenceIntersector = new ReferenceIntersector(view3D);

			// Find collects every reference the ray meets in the view, starting at the line's
			// origin and following its direction.
			var rl = referenceIntersector.Find(ln.Origin, ln.Direction).ToList();

			// Sorting here means points are appended in near-to-far order.
			rl = rl.OrderBy(x => x.Proximity).ToList();



			foreach (var referenceWithContext in rl)
			{
				var r = referenceWithContext.GetReference();
				eInt = document.GetElement(r.ElementId);
				// Only surface references are checked for a graphics style, whose name decides
				// between the two labels.
				if (r.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE)
				{
					var go = eInt.GetGeometryObjectFromReference(r);
					if (eInt.Document.GetElement(go.GraphicsStyleId) is GraphicsStyle gs)
					{
						if (gs.Name == Common.LabelResolutionGuide)
						{
							var poi = new PointOfInterest()
							{
								Name = Common.LabelResolutionGuide,
								Type = PIType.ResolutionGuide,
								GlobalPoint = r.GlobalPoint,
								Proximity = referenceWithContext.Proximity,
								Element = eInt

							};
							PointsOfInterest.Add(poi);
						}
						else if (gs.Name == Common.LabelFieldOfView)
						{
							var poi = new PointOfInterest()
							{
								Name = Common.LabelFieldOfView,
								Type = PIType.FieldOfView,
								GlobalPoint = r.GlobalPoint,
								Proximity = referenceWithContext.Proximity,
								Element = eInt

							};
							PointsOfInterest.Add(poi);
						}
					}
				}


				var fi = eInt as FamilyInstance;

				// These checks are independent of the label check, so one hit can add several
				// points. For example, a wall surface styled as a resolution guide adds both a
				// ResolutionGuide and an Obstacle entry.
				if (IsObstacle(eInt))
				{
					var poi = new PointOfInterest()
					{
						Name = Common.LabelObstacle,
						Type = PIType.Obstacle,
						GlobalPoint = r.GlobalPoint,
						Proximity = referenceWithContext.Proximity,
						Element = eInt

					};
					PointsOfInterest.Add(poi);
				}


				if (fi != null)
				{
					if (IsZone(fi))
					{
						var poi = new PointOfInterest()
						{
							Name = Common.LabelSubZone,
							Type = PIType.SubZone,
							GlobalPoint = r.GlobalPoint,
							Proximity = referenceWithContext.Proximity,
							Element = eInt

						};
						PointsOfInterest.Add(poi);
					}
				}
			}

			// The accessors below depend on this ascending order.
			PointsOfInterest = PointsOfInterest.OrderBy(x => x.Proximity).ToList();

		}



		private double GetMaxRangeLimit()
		{
			return fMaxRange;
		}

		private void SetMaxRange(double value)
		{
			fMaxRange = value;
		}







		/// <summary>
		/// Returns the farthest field-of-view distance, cut short by the nearest obstacle. For
		/// example, field-of-view hits at 2.0 and 8.5 with an obstacle at 5.0 give 5.0. Last throws
		/// if there is no field-of-view point.
		/// </summary>
		public double GetMaxRange()
		{


			var f = this.PointsOfInterest.Where(x => x.Type == PIType.FieldOfView).ToList();

			var ob = PointsOfInterest.Where(x => x.Type == PIType.Obstacle).FirstOrDefault();

			var result = f.Last().Proximity;

			if (ob != null && ob.Proximity< result)
			{
				result = ob.Proximity;
			}


			return result;
		}


		/// <summary>
		/// Starts from the nearest resolution-guide point and switches to the nearest sub-zone or
		/// obstacle if that lies closer. First throws if there is no guide point.
		/// </summary>
		public XYZ GetMainZoneNear()
		{
			var result = XYZ.Zero;

			var p = PointsOfInterest.Where(x => x.Type==PIType.ResolutionGuide).First();

			result = p.GlobalPoint;

			var p1 = PointsOfInterest.Where(x => x.Type == PIType.SubZone || x.Type == PIType.Obstacle).FirstOrDefault();

			if(p1!=null && p1.Proximity<p.Proximity)
			{
				result = p1.GlobalPoint;
			}

			return result;
		}


		/// <summary>
		/// Starts from the farthest field-of-view point and switches to the nearest obstacle or
		/// sub-zone if that lies closer.
		/// </summary>
		public XYZ GetMainZoneFar()
		{
			var result = XYZ.Zero;

			var p = PointsOfInterest.Where(x => x.Type == PIType.FieldOfView).Last();

			result = p.GlobalPoint;

			var p1 = PointsOfInterest.Where(x => x.Type == PIType.Obstacle || x.Type == PIType.SubZone).FirstOrDefault();

			if (p1 != null && p1.Proximity < p.Proximity)
			{
				result = p1.GlobalPoint;
			}

			return result;

		}


		/// <summary>
		/// Matches the element's category id against the listed built-in categories. An element
		/// with no category is never an obstacle.
		/// </summary>
		static bool IsObstacle(Autodesk.Revit.DB.Element a)
		{
			if (a.Category is null)
				return false;
			else
			{

				switch (a.Category.Id.Value)
				{
					case (long)BuiltInCategory.OST_Walls:
					case (long)BuiltInCategory.OST_Floors:
					case (long)BuiltInCategory.OST_Roofs:
					case (long)BuiltInCategory.OST_Columns:
					case (long)BuiltInCategory.OST_Stairs:
					case (long)BuiltInCategory.OST_Ramps:
					case (long)BuiltInCategory.OST_Ceilings:
					case (long)BuiltInCategory.OST_StructuralColumns:
					case (long)BuiltInCategory.OST_StructuralFraming:
					return true;
					default:
						return false;
				}
			}
			
				
		}


		/// <summary>
		/// Compares the category id with built-in categories and with raw numeric ids. A null
		/// category returns false.
		/// </summary>
		private static bool IsZone(Autodesk.Revit.DB.FamilyInstance a)
		{
			if (a.Category is null)
				return false;
			else
			{
				switch (a.Category.Id.Value)
				{
					case (long)BuiltInCategory.OST_Doors:
					case (long)BuiltInCategory.OST_Windows:
					case (long)BuiltInCategory.OST_CurtainWallPanels:
					case (long)BuiltInCategory.OST_CurtainWallMullions:
					case -2000173:
					case -2000320:
					case -2000321:
					case -2000322:
						return true;
					default:
						return false;
				}
			}
		}


	
		/// <summary>
		/// This and the next three accessors return the nearest point of one type, or null when the
		/// ray found none.
		/// </summary>
		public PointOfInterest GetDistanceToResolutionGuide()
		{ 
			var result = GetNearestPointOfInterest(PIType.ResolutionGuide);
			return result;	
		}

		
		public PointOfInterest GetDistanceToFieldOfView()
		{
			var result = GetNearestPointOfInterest(PIType.FieldOfView);
			return result;
		}

		
		public PointOfInterest GetDistanceToObstacle()
		{
			var result = GetNearestPointOfInterest(PIType.Obstacle);
			return result;
		}


		public PointOfInterest GetDistanceToSubZone()
		{
			var result = GetNearestPointOfInterest(PIType.SubZone);
			return result;
		}

		public PointOfInterest GetClosestPointOfInterest()
		{
			var result = PointsOfInterest.OrderBy(a => a.Proximity).FirstOrDefault() ?? null;
			return result ;
		}


		
		private PointOfInterest GetNearestPointOfInterest(PIType pIType)
		{
			var result = PointsOfInterest.Where(a => a.Type == pIType).OrderBy(a => a.Proximity).FirstOrDefault();
			return result;
		}
	}
}
