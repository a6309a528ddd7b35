// Stand-in for Autodesk.Revit.DB.FillPatternTarget.
namespace Autodesk.Revit.DB
{
    public enum FillPatternTarget
    {
        Drafting = 0,
        Model = 1,
    }
}
