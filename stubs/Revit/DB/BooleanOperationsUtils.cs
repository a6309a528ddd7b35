// Stand-in for Autodesk.Revit.DB.BooleanOperationsUtils: the intersection of two prism Solids:
// their height ranges overlap, and their outlines are clipped (Sutherland-Hodgman) by whichever of
// the two is convex. Two non-convex outlines make the operation fail, as a failed host operation does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class BooleanOperationsUtils
    {
        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            if (solid0 == null || solid1 == null) throw new Autodesk.Revit.Exceptions.ArgumentException("A solid is null.");
            Solid subject = solid0, clip = solid1;
            if (!IsConvex(clip.outline)) { subject = solid1; clip = solid0; }
            if (!IsConvex(clip.outline)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Failed to perform the Boolean operation for the two solids.");
            var pts = Clip(subject.outline, clip.outline);
            double zMin = Math.Max(solid0.zMin, solid1.zMin), zMax = Math.Min(solid0.zMax, solid1.zMax);
            if (zMax < zMin || pts.Count < 3) { pts = new List<XYZ>(); zMax = zMin; }
            return new Solid(pts, zMin, zMax, solid0.materialId, solid0.GraphicsStyleId);
        }

        private static double Cross(XYZ a, XYZ b, XYZ p) { return (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X); }

        private static bool IsConvex(List<XYZ> poly)
        {
            if (poly.Count < 3) return false;
            int sign = 0;
            for (int i = 0; i < poly.Count; i++)
            {
                double c = Cross(poly[i], poly[(i + 1) % poly.Count], poly[(i + 2) % poly.Count]);
                if (Math.Abs(c) < 1e-12) continue;
                int s = Math.Sign(c);
                if (sign != 0 && s != sign) return false;
                sign = s;
            }
            return sign != 0;
        }

        private static List<XYZ> Clip(List<XYZ> subject, List<XYZ> clip)
        {
            // Orient the clip outline counter-clockwise: "inside" is then left of each edge.
            var c = new List<XYZ>(clip);
            double area = 0;
            for (int i = 0; i < c.Count; i++) area += c[i].X * c[(i + 1) % c.Count].Y - c[(i + 1) % c.Count].X * c[i].Y;
            if (area < 0) c.Reverse();
            var output = new List<XYZ>(subject);
            for (int i = 0; i < c.Count && output.Count > 0; i++)
            {
                XYZ a = c[i], b = c[(i + 1) % c.Count];
                var input = output;
                output = new List<XYZ>();
                for (int j = 0; j < input.Count; j++)
                {
                    XYZ p = input[j], q = input[(j + 1) % input.Count];
                    double cp = Cross(a, b, p), cq = Cross(a, b, q);
                    if (cp >= 0) output.Add(p);
                    if ((cp >= 0) != (cq >= 0))
                    {
                        double t = cp / (cp - cq);
                        output.Add(new XYZ(p.X + (q.X - p.X) * t, p.Y + (q.Y - p.Y) * t, 0));
                    }
                }
            }
            return output;
        }
    }
}
