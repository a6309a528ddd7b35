// Stand-in for Autodesk.Windows.RibbonPanelSource (AdWindows.dll): title and items of a ribbon panel.
using System.Collections.ObjectModel;

namespace Autodesk.Windows
{
    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();
    }
}
