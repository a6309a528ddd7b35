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

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            return normalized ? start + (end - start) * parameter : start + Direction * parameter;
        }
    }
}
