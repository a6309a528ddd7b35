// Stand-in for Autodesk.Revit.DB.ExportRange.
namespace Autodesk.Revit.DB
{
    public enum ExportRange
    {
        CurrentView = 0,
        VisibleRegionOfCurrentView = 1,
        SetOfViews = 2,
    }
}
