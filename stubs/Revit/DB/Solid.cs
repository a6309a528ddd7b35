// Stand-in for Autodesk.Revit.DB.Solid: a vertical prism (a closed outline in plan, extruded from
// zMin to zMax), the only solid shape this stand-in models. Its faces are the outline's sides and
// the two caps; the bounding box is given about its centre, as the host gives it.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject
    {
        internal readonly List<XYZ> outline;
        internal readonly double zMin, zMax;
        internal readonly ElementId materialId;

        internal Solid(IEnumerable<XYZ> outline, double zMin, double zMax, ElementId materialId, ElementId graphicsStyleId)
        {
            this.outline = outline.Select(p => new XYZ(p.X, p.Y, 0)).ToList();
            this.zMin = Math.Min(zMin, zMax);
            this.zMax = Math.Max(zMin, zMax);
            this.materialId = materialId ?? ElementId.InvalidElementId;
            GraphicsStyleId = graphicsStyleId ?? ElementId.InvalidElementId;
        }

        internal bool IsEmpty { get { return outline.Count < 3 || zMax - zMin <= 0 || Math.Abs(Area) < 1e-12; } }

        // Signed area of the outline (positive when counter-clockwise).
        internal double Area
        {
            get
            {
                double a = 0;
                for (int i = 0; i < outline.Count; i++) { var p = outline[i]; var q = outline[(i + 1) % outline.Count]; a += p.X * q.Y - q.X * p.Y; }
                return a / 2;
            }
        }

        public double Volume { get { return IsEmpty ? 0 : Math.Abs(Area) * (zMax - zMin); } }

        public FaceArray Faces
        {
            get
            {
                var faces = new FaceArray();
                if (!IsEmpty) for (int i = 0; i < outline.Count + 2; i++) faces.Append(new Face(materialId, GraphicsStyleId));
                return faces;
            }
        }

        public EdgeArray Edges { get { return new EdgeArray(IsEmpty ? 0 : outline.Count * 3); } }

        public BoundingBoxXYZ GetBoundingBox()
        {
            if (IsEmpty) return null;
            var min = new XYZ(outline.Min(p => p.X), outline.Min(p => p.Y), zMin);
            var max = new XYZ(outline.Max(p => p.X), outline.Max(p => p.Y), zMax);
            var centre = (min + max) / 2;
            return new BoundingBoxXYZ { Min = min - centre, Max = max - centre, Transform = Transform.CreateTranslation(centre) };
        }

        // The model file keeps a solid as { "outline": [[x, y], ...], "zMin": z, "zMax": z }.
        internal JObject ToJson()
        {
            return new JObject { ["outline"] = new JArray(outline.Select(p => new JArray(p.X, p.Y))), ["zMin"] = zMin, ["zMax"] = zMax };
        }

        internal static Solid FromJson(JObject item)
        {
            if (item == null) return null;
            var pts = (item["outline"] as JArray ?? new JArray()).OfType<JArray>().Select(a => new XYZ((double)a[0], (double)a[1], 0));
            return new Solid(pts, (double?)item["zMin"] ?? 0, (double?)item["zMax"] ?? 0, ElementId.InvalidElementId, ElementId.InvalidElementId);
        }

        // The points of a closed loop of curves, in order (arcs sampled), as a plan outline.
        internal static List<XYZ> OutlineOf(CurveLoop loop)
        {
            var pts = new List<XYZ>();
            foreach (Curve c in loop)
            {
                int steps = c is Line ? 1 : 16;
                for (int i = 0; i < steps; i++) pts.Add(c.Evaluate((double)i / steps, true));
            }
            return pts;
        }
    }
}
