// Stand-in for Autodesk.Revit.DB.Line: a straight line.
namespace Autodesk.Revit.DB
{
    public class Line : Curve
    {
        private Line() { }

        public XYZ Origin { get { return start; } }
        public XYZ Direction { get; private set; }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            return new Line { start = endpoint1, end = endpoint2, IsBound = true, Direction = (endpoint2 - endpoint1).Normalize() };
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction)
        {
            return new Line { start = origin, end = origin + direction, IsBound = false, Direction = direction.Normalize() };
        }

        internal override Curve Transformed(Transform t)
        {
            var l = new Line { start = t.OfPoint(start), end = t.OfPoint(end), IsBound = IsBound };
            l.Direction = t.OfVector(Direction).Normalize();
            return l;
        }

        public override double Distance(XYZ point)
        {
            double u = (point - start).DotProduct(Direction);
            if (IsBound) u = System.Math.Max(0, System.Math.Min(Length, u));
            return (start + Direction * u).DistanceTo(point);
        }

        public override void MakeBound(double startParameter, double endParameter)
        {
            XYZ origin = start;
            start = origin + Direction * startParameter;
            end = origin + Direction * endParameter;
            IsBound = true;
        }

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            return normalized ? start + (end - start) * parameter : start + Direction * parameter;
        }
    }
}
