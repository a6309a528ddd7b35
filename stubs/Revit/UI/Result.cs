// Stand-in for Autodesk.Revit.UI.Result: what an external command or application answers to the host.
namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1
    }
}
