// Stand-in for Autodesk.Revit.DB.CurveLoop: a chain of curves.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();

        public CurveLoop() { }

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (var c in curves) loop.Append(c);
            return loop;
        }

        // Each side moved by offsetDist along (its direction x normal), i.e. outwards for a loop
        // running counter-clockwise about the normal; arcs are followed as short lines.
        public static CurveLoop CreateViaOffset(CurveLoop original, double offsetDist, XYZ normal)
        {
            var pts = Solid.OutlineOf(original);
            int n = pts.Count;
            if (n < 3) throw new Autodesk.Revit.Exceptions.ArgumentException("The loop is not closed.");
            var moved = new List<XYZ>();
            for (int i = 0; i < n; i++)
            {
                XYZ prev = pts[(i + n - 1) % n], p = pts[i], next = pts[(i + 1) % n];
                XYZ d0 = (p - prev).Normalize(), d1 = (next - p).Normalize();
                XYZ o0 = d0.CrossProduct(normal) * offsetDist, o1 = d1.CrossProduct(normal) * offsetDist;
                // Where the two moved sides meet: p + o0 + d0 * t, with t solving (o0 + d0 t - o1) . o1 = 0.
                double denom = d0.DotProduct(o1);
                moved.Add(System.Math.Abs(denom) < 1e-9 ? p + o1 : p + o0 + d0 * ((o1.DotProduct(o1) - o0.DotProduct(o1)) / denom));
            }
            var loop = new CurveLoop();
            for (int i = 0; i < n; i++) loop.Append(Line.CreateBound(moved[i], moved[(i + 1) % n]));
            return loop;
        }

        public int NumberOfCurves() { return curves.Count; }
        public void Append(Curve curve) { curves.Add(curve); }
        public bool IsOpen() { return curves.Count == 0 || !curves[0].GetEndPoint(0).IsAlmostEqualTo(curves[curves.Count - 1].GetEndPoint(1)); }
        public IEnumerator<Curve> GetEnumerator() { return curves.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return curves.GetEnumerator(); }
    }
}
