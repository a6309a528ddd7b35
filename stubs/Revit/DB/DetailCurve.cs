// Stand-in for Autodesk.Revit.DB.DetailCurve: a line drawn in one view.
namespace Autodesk.Revit.DB
{
    public class DetailCurve : CurveElement
    {
        protected internal DetailCurve() { }
    }
}
