// Stand-in for Autodesk.Revit.DB.GraphicsStyleType.
namespace Autodesk.Revit.DB
{
    public enum GraphicsStyleType
    {
        Projection = 0,
        Cut = 1,
    }
}
