// Stand-in for Autodesk.Revit.DB.PlanViewDirection.
namespace Autodesk.Revit.DB
{
    public enum PlanViewDirection
    {
        Down = 0,
        Up = 1,
    }
}
