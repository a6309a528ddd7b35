// Stand-in for Autodesk.Revit.DB.ParametersOrder.
namespace Autodesk.Revit.DB
{
    public enum ParametersOrder
    {
        Ascending = 0,
        Descending = 1,
    }
}
