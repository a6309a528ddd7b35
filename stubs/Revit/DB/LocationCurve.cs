// Stand-in for Autodesk.Revit.DB.LocationCurve: a location along a curve.
namespace Autodesk.Revit.DB
{
    public class LocationCurve : Location
    {
        private Curve curve;

        internal LocationCurve(Curve curve) { this.curve = curve; }

        public Curve Curve { get { return curve; } set { curve = value; Owner?.Touch(true); } }

        public override bool Move(XYZ translation)
        {
            Curve = curve.CreateTransformed(Transform.CreateTranslation(translation));
            return true;
        }
    }
}
