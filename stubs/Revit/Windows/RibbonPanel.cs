// Stand-in for Autodesk.Windows.RibbonPanel (AdWindows.dll): a panel on a ribbon tab; its Source holds title and items.
namespace Autodesk.Windows
{
    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; } = new RibbonPanelSource();
        public bool IsVisible { get; set; } = true;
    }
}
