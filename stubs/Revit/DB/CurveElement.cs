// Stand-in for Autodesk.Revit.DB.CurveElement: an element along a curve.
namespace Autodesk.Revit.DB
{
    public class CurveElement : Element
    {
        protected internal CurveElement() { }

        public Curve GeometryCurve { get { return (Location as LocationCurve)?.Curve; } }
        public GraphicsStyle LineStyle { get; set; }
    }
}
