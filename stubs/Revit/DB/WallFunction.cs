// Stand-in for Autodesk.Revit.DB.WallFunction: what a wall type is for, as its FUNCTION_PARAM integer.
namespace Autodesk.Revit.DB
{
    public enum WallFunction { Interior = 0, Exterior = 1, Foundation = 2, Retaining = 3, Soffit = 4, CoreShaft = 5 }
}
