// Stand-in for Autodesk.Revit.DB.Curve: a bounded or unbounded curve.
namespace Autodesk.Revit.DB
{
    public abstract class Curve : GeometryObject
    {
        internal XYZ start = XYZ.Zero;
        internal XYZ end = XYZ.Zero;

        public bool IsBound { get; internal set; }
        public virtual double Length { get { return start.DistanceTo(end); } }
        public XYZ GetEndPoint(int index) { return index == 0 ? start : end; }
        public abstract XYZ Evaluate(double parameter, bool normalized);

        public Curve CreateTransformed(Transform transform) { return Transformed(transform); }
        internal abstract Curve Transformed(Transform transform);

        public abstract double Distance(XYZ point);
        public abstract void MakeBound(double startParameter, double endParameter);
        public void MakeUnbound() { IsBound = false; }
    }
}
