// Stand-in for Simplifynet.SimplifyUtility3D: polyline simplification (Ramer-Douglas-Peucker on squared distances, as simplify.js;
// without highestQuality, points closer than the tolerance to the previous kept point are dropped first).
using System.Collections.Generic;
using System.Linq;

namespace Simplifynet
{
    public class SimplifyUtility3D
    {
        public List<Point> Simplify(Point[] points, double tolerance = 0.3, bool highestQuality = false)
        {
            if (points == null || points.Length <= 2) return points?.ToList() ?? new List<Point>();
            double sq = tolerance * tolerance;
            var pts = points.ToList();
            if (!highestQuality)
            {
                var radial = new List<Point> { pts[0] };
                foreach (var p in pts.Skip(1)) if (Dist2(p, radial.Last()) > sq) radial.Add(p);
                if (radial.Last() != pts.Last()) radial.Add(pts.Last());
                pts = radial;
            }
            var keep = new bool[pts.Count];
            keep[0] = keep[pts.Count - 1] = true;
            var stack = new Stack<(int, int)>();
            stack.Push((0, pts.Count - 1));
            while (stack.Count > 0)
            {
                var (first, last) = stack.Pop();
                double max = sq; int index = -1;
                for (int i = first + 1; i < last; i++)
                {
                    double d = SegDist2(pts[i], pts[first], pts[last]);
                    if (d > max) { max = d; index = i; }
                }
                if (index < 0) continue;
                keep[index] = true;
                stack.Push((first, index));
                stack.Push((index, last));
            }
            return pts.Where((p, i) => keep[i]).ToList();
        }

        private static double Dist2(Point a, Point b)
        {
            double dx = a.X - b.X, dy = a.Y - b.Y, dz = a.Z - b.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        private static double SegDist2(Point p, Point a, Point b)
        {
            double x = a.X, y = a.Y, z = a.Z, dx = b.X - x, dy = b.Y - y, dz = b.Z - z;
            if (dx != 0 || dy != 0 || dz != 0)
            {
                double t = ((p.X - x) * dx + (p.Y - y) * dy + (p.Z - z) * dz) / (dx * dx + dy * dy + dz * dz);
                if (t > 1) { x = b.X; y = b.Y; z = b.Z; }
                else if (t > 0) { x += dx * t; y += dy * t; z += dz * t; }
            }
            dx = p.X - x; dy = p.Y - y; dz = p.Z - z;
            return dx * dx + dy * dy + dz * dz;
        }
    }
}
