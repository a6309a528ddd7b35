// Stand-in for Autodesk.Revit.UI.SplitButton: a pulldown whose current push button is pressed directly.
namespace Autodesk.Revit.UI
{
    public class SplitButton : PulldownButton
    {
        internal SplitButton(SplitButtonData data) : base(data, RibbonItemType.SplitButton) { }
    }
}
