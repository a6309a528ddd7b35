// Stand-in for Autodesk.Revit.UI.IExternalCommand: a command the host runs when its ribbon button is pressed.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }
}
