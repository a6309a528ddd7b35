// Stand-in for Autodesk.Revit.DB.UV: a 2D point.
namespace Autodesk.Revit.DB
{
    public class UV
    {
        public UV() { }
        public UV(double u, double v) { U = u; V = v; }

        public double U { get; }
        public double V { get; }
    }
}
