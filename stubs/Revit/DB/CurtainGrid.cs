// Stand-in for Autodesk.Revit.DB.CurtainGrid: the grid of a curtain wall.
namespace Autodesk.Revit.DB
{
    public class CurtainGrid
    {
        internal CurtainGrid() { }
    }
}
