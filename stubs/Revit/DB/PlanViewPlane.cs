// Stand-in for Autodesk.Revit.DB.PlanViewPlane: the planes of a plan view's view range.
namespace Autodesk.Revit.DB
{
    public enum PlanViewPlane
    {
        TopClipPlane = 0,
        CutPlane = 1,
        BottomClipPlane = 2,
        UnderlayBottom = 3,
        ViewDepthPlane = 4,
    }
}
