// Stand-in for Autodesk.Revit.UI.PulldownButtonData: a button that opens a list of push buttons.
namespace Autodesk.Revit.UI
{
    public class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
    }
}
