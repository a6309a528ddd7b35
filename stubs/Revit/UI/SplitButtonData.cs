// Stand-in for Autodesk.Revit.UI.SplitButtonData: a pulldown whose current item can be pressed directly.
namespace Autodesk.Revit.UI
{
    public class SplitButtonData : PulldownButtonData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }
    }
}
