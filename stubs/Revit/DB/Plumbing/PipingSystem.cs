// Stand-in for Autodesk.Revit.DB.Plumbing.PipingSystem (the add-in imports the namespace only).
namespace Autodesk.Revit.DB.Plumbing
{
    public class PipingSystem : MEPSystem
    {
        protected internal PipingSystem() { }
    }
}
