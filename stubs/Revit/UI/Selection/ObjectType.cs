// Stand-in for Autodesk.Revit.UI.Selection.ObjectType: what a pick asks the user for.
namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType
    {
        Nothing,
        Element,
        PointOnElement,
        Edge,
        Face,
        LinkedElement,
        Subelement
    }
}
