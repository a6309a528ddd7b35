// Stand-in for Autodesk.Revit.DB.BooleanOperationsType.
namespace Autodesk.Revit.DB
{
    public enum BooleanOperationsType
    {
        Intersect = 1
    }
}
