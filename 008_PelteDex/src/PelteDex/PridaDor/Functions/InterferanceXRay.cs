/*
 * Casts a ray through a Revit 3D view and sorts what it hits by distance along the ray. The
 * constructor runs a ReferenceIntersector and turns each hit into PointOfInterest entries:
 * resolution-guide and field-of-view lines are matched by graphics style name, obstacles and
 * sub-zones by element category. It stores these entries sorted by proximity in one shared list.
 * The query methods read only that list, so they rely on the constructor having filled and ordered
 * it.
 */
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Objects;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace PelteDex.PridaDor.Functions
{
    public class InterferanceXRay
    {
        /// <summary>
        /// Private, so outside code can only build an instance from a view and a ray, which fills
        /// PointsOfInterest.
        /// </summary>
        private InterferanceXRay() { }
        /// <summary>
        /// fovDistance is kept as the fallback range that GetMaxRange returns when no field-of-view
        /// line is hit.
        /// </summary>
        public InterferanceXRay(View3D view3D, Line ln, double fovDistance)
        {
            var doc = view3D.Document;
            SetMaxRange(fovDistance);
            var intersector = new ReferenceIntersector(view3D);
            var refWithContextList = intersector.Find(ln.Origin, ln.Direction);

            // One reference can produce up to three entries here, one for its graphics style, one
            // as an obstacle and one as a sub-zone, all with the same point and proximity.
            foreach (ReferenceWithContext refer in refWithContextList.OrderBy(a => a.Proximity).ToList())
            {
                Reference r = refer.GetReference();
                Element elm = doc.GetElement(r.ElementId);

                // Graphics style names are checked only for surface references; other reference
                // types go straight to the category tests below.
                if (r.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_SURFACE)
                {
                    GeometryObject go = elm.GetGeometryObjectFromReference(r);
                    GraphicsStyle gStyle = elm.Document.GetElement(go.GraphicsStyleId) as GraphicsStyle;
                    if (gStyle != null)
                    {
                        if (gStyle.Name == ElementStrings.RESOLUTION_GUIDE_LINE)
                        {
                            PointOfInterest poi = new PointOfInterest();
                            poi.Name = ElementStrings.RESOLUTION_GUIDE_LINE;
                            poi.Type = PIType.ResolutionGuide;
                            poi.GlobalPoint = r.GlobalPoint;
                            poi.Proximity = refer.Proximity;
                            poi.Element = elm;
                            PointsOfInterest.Add(poi);
                        }
                        else if (gStyle.Name == ElementStrings.FIELD_OF_VIEW_LINE)
                        {
                            PointOfInterest poi = new PointOfInterest();
                            poi.Name = ElementStrings.FIELD_OF_VIEW_LINE;
                            poi.Type = PIType.FieldOfView;
                            poi.GlobalPoint = r.GlobalPoint;
                            poi.Proximity = refer.Proximity;
                            poi.Element = elm;
                            PointsOfInterest.Add(poi);
                        }
                    }
                }
                var fi = elm as FamilyInstance;

                if (IsObstacle(elm))
                {
                    PointOfInterest poi = new PointOfInterest();
                    poi.Name = ElementStrings.OBSTACLE;
                    poi.Type = PIType.Obstacle;
                    poi.GlobalPoint = r.GlobalPoint;
                    poi.Proximity = refer.Proximity;
                    poi.Element = elm;
                    PointsOfInterest.Add(poi);
                }

                // The sub-zone test needs a FamilyInstance, so other kinds of elements in those
                // categories are never added as sub-zones.
                if (fi != null && IsSubZone(fi))
                {
                    PointOfInterest poi = new PointOfInterest();
                    poi.Name = ElementStrings.SUBZONE;
                    poi.Type = PIType.SubZone;
                    poi.GlobalPoint = r.GlobalPoint;
                    poi.Proximity = refer.Proximity;
                    poi.Element = elm;
                    PointsOfInterest.Add(poi);
                }
            }
            // Sorting here keeps the list in ascending proximity, so First and FirstOrDefault in
            // the queries give the nearest entry and Last gives the farthest.
            PointsOfInterest = PointsOfInterest.OrderBy(a => a.Proximity).ToList();
        }
        private double _maxRange;
        /// <summary>
        /// Starts from the constructor's range and replaces it with the farthest field-of-view hit,
        /// if there is one. It then caps the result at the nearest obstacle. Example: with range
        /// 50, field-of-view hits at 10 and 30 and an obstacle at 20, it returns 20. With no
        /// field-of-view hit and no obstacle, it returns 50.
        /// </summary>
        public double GetMaxRange()
        {
            double _returnvalue = _maxRange;
            if (PointsOfInterest.Where(a => a.Type == PIType.FieldOfView).ToList().Count > 0)
                _returnvalue = PointsOfInterest.Where(a => a.Type == PIType.FieldOfView).ToList().Last().Proximity;
            var fovObstacles = PointsOfInterest.Where(a => a.Type == PIType.Obstacle).ToList().FirstOrDefault();
            if (fovObstacles != null && fovObstacles.Proximity < _returnvalue)
            {
                _returnvalue = fovObstacles.Proximity;
            }

            return _returnvalue;
        }

        private void SetMaxRange(double a)
        {
            _maxRange = a;
        }

        /// <summary>
        /// Returns the near point of the main FOV
        /// </summary>
        public XYZ GetMainZoneNear()
        {
            XYZ xyz = XYZ.Zero;
            // First throws if the ray hit no resolution-guide line, so callers need at least one
            // such entry.
            var fov = PointsOfInterest.Where(a => a.Type == PIType.ResolutionGuide).First();
            xyz = fov.GlobalPoint;
            // Because the list is sorted, this finds the nearest obstacle or sub-zone in front of
            // the guide hit; its point then replaces the guide point.
            var obst = PointsOfInterest.Where(a => a.Proximity < fov.Proximity && (a.Type == PIType.Obstacle || a.Type == PIType.SubZone)).FirstOrDefault();
            if (obst != null && obst.Proximity < fov.Proximity)
            {
                xyz = obst.GlobalPoint;
            }
            return xyz;
        }

        /// <summary>
        /// Returns far point of main FOV
        /// </summary>
        public XYZ GetMainZoneFar()
        {
            XYZ xyz = XYZ.Zero;
            // Last picks the farthest field-of-view hit and throws if there is none.
            var fov = PointsOfInterest.Where(a => a.Type == PIType.FieldOfView).Last();
            xyz = fov.GlobalPoint;
            // The nearest obstacle or sub-zone in front of that far hit cuts the zone short at its
            // own point.
            var obst = PointsOfInterest.Where(a => a.Proximity < fov.Proximity && (a.Type == PIType.Obstacle || a.Type == PIType.SubZone)).FirstOrDefault();
            if (obst != null && obst.Proximity < fov.Proximity)
            {
                xyz = obst.GlobalPoint;
            }
            return xyz;
        }



        /// <summary>
        /// An element with a null category is never an obstacle. Matching is done by built-in
        /// category id.
        /// </summary>
        private static bool IsObstacle(Element a)
        {
            if (a.Category == null) return false;
            switch (a.Category.Id.IntegerValue)
            {
                case (int)BuiltInCategory.OST_StructuralColumns: return true;
                case (int)BuiltInCategory.OST_StructuralFraming: return true;
                case (int)BuiltInCategory.OST_Ramps: return true;
                case (int)BuiltInCategory.OST_Stairs: return true;
                case (int)BuiltInCategory.OST_Columns: return true;
                case (int)BuiltInCategory.OST_Ceilings: return true;
                case (int)BuiltInCategory.OST_Roofs: return true;
                case (int)BuiltInCategory.OST_Floors: return true;
                case (int)BuiltInCategory.OST_Walls: return true;
                default: return false;
            }
        }
        /// <summary>
        /// Matches the listed category ids, which include four raw negative ids next to the named
        /// built-in categories.
        /// </summary>
        private static bool IsSubZone(FamilyInstance a)
        {
            if (a.Category == null) return false;
            switch (a.Category.Id.IntegerValue)
            {
                case -2000322: return true;
                case -2000321: return true;
                case -2000320: return true;
                case -2000173: return true;
                case (int)BuiltInCategory.OST_CurtainWallMullions: return true;
                case (int)BuiltInCategory.OST_CurtainWallPanels: return true;
                case (int)BuiltInCategory.OST_Doors: return true;
                case (int)BuiltInCategory.OST_Windows: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Filled by the constructor. Replacing or reordering it from outside changes what every
        /// query returns.
        /// </summary>
        public List<PointOfInterest> PointsOfInterest { get; set; } = new List<PointOfInterest>();

        public PointOfInterest GetDistanceToResolutionGuide()
        {
            return FindFirstOfType(PIType.ResolutionGuide);
        }
        public PointOfInterest GetDistanceToFieldOfView()
        {
            return FindFirstOfType(PIType.FieldOfView);
        }
        public PointOfInterest GetDistanceToObstacle()
        {
            return FindFirstOfType(PIType.Obstacle);
        }
        public PointOfInterest GetDistanceToSubZone()
        {
            return FindFirstOfType(PIType.SubZone);
        }
        /// <summary>
        /// Returns null when the ray hit nothing.
        /// </summary>
        public PointOfInterest GetClosestPointOfInterest()
        {
            return PointsOfInterest.OrderBy(a => a.Proximity).FirstOrDefault();
        }
        /// <summary>
        /// Returns the nearest entry of the given type, or null if there is none. It sorts again,
        /// so it does not depend on the list's order.
        /// </summary>
        private PointOfInterest FindFirstOfType(PIType pType)
        {
            var pois = PointsOfInterest.Where(a => a.Type == pType);
            PointOfInterest poi = pois.OrderBy(i => i.Proximity).FirstOrDefault();
            return poi;
        }


    }
}
