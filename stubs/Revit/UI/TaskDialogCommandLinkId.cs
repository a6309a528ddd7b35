// Stand-in for Autodesk.Revit.UI.TaskDialogCommandLinkId: the command links a task dialog may show.
namespace Autodesk.Revit.UI
{
    public enum TaskDialogCommandLinkId
    {
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004
    }
}
