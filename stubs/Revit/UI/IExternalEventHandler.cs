// Stand-in for Autodesk.Revit.UI.IExternalEventHandler: work run by the host when an ExternalEvent is raised.
namespace Autodesk.Revit.UI
{
    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }
}
