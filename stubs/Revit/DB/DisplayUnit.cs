// Stand-in for Autodesk.Revit.DB.DisplayUnit: the unit system a document displays.
namespace Autodesk.Revit.DB
{
    public enum DisplayUnit
    {
        IMPERIAL = 0,
        METRIC = 1,
    }
}
