// Stand-in for Autodesk.Revit.DB.Arc: a circular arc through two end points and a point on it.
using System;

namespace Autodesk.Revit.DB
{
    public class Arc : Curve
    {
        private XYZ center, xAxis, yAxis;
        private double radius, angle0, angle1;

        private Arc() { }

        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ ab = end1 - end0, ac = pointOnArc - end0, n = ab.CrossProduct(ac);
            double nn = n.DotProduct(n);
            if (nn < 1e-18) throw new Autodesk.Revit.Exceptions.ArgumentException("The points are on one line.");
            // Centre of the circle through the three points.
            XYZ center = end0 + (n.CrossProduct(ab) * ac.DotProduct(ac) + ac.CrossProduct(n) * ab.DotProduct(ab)) / (2 * nn);
            var arc = new Arc { center = center, radius = end0.DistanceTo(center), xAxis = (end0 - center).Normalize() };
            arc.yAxis = n.Normalize().CrossProduct(arc.xAxis);
            // Counter-clockwise about n from end0; if the point on the arc is not passed before
            // end1, the arc runs the other way round.
            if (arc.AngleOf(pointOnArc) > arc.AngleOf(end1)) arc.yAxis = arc.yAxis.Negate();
            arc.angle0 = 0;
            arc.angle1 = arc.AngleOf(end1);
            arc.start = end0;
            arc.end = end1;
            arc.IsBound = true;
            return arc;
        }

        private double AngleOf(XYZ p)
        {
            var v = p - center;
            double a = Math.Atan2(v.DotProduct(yAxis), v.DotProduct(xAxis));
            return a < 0 ? a + 2 * Math.PI : a;
        }

        private XYZ PointAt(double angle) { return center + xAxis * (radius * Math.Cos(angle)) + yAxis * (radius * Math.Sin(angle)); }

        public override double Length { get { return radius * (angle1 - angle0); } }

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            return PointAt(normalized ? angle0 + parameter * (angle1 - angle0) : parameter);
        }

        internal override Curve Transformed(Transform transform)
        {
            return new Arc
            {
                center = transform.OfPoint(center), xAxis = transform.OfVector(xAxis), yAxis = transform.OfVector(yAxis),
                radius = radius, angle0 = angle0, angle1 = angle1,
                start = transform.OfPoint(start), end = transform.OfPoint(end), IsBound = IsBound
            };
        }

        public override double Distance(XYZ point)
        {
            double a = AngleOf(point);
            if (a < angle0 || a > angle1) return Math.Min(point.DistanceTo(start), point.DistanceTo(end));
            return point.DistanceTo(PointAt(a));
        }

        public override void MakeBound(double startParameter, double endParameter)
        {
            angle0 = startParameter;
            angle1 = endParameter;
            start = PointAt(angle0);
            end = PointAt(angle1);
            IsBound = true;
        }
    }
}
