// Stand-in for Autodesk.Revit.UI.PostableCommand: the host commands an add-in may post (only those callers name).
namespace Autodesk.Revit.UI
{
    public enum PostableCommand
    {
        FamilyTypes
    }
}
