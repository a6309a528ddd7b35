// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewOptionsView: display settings of a WinExplorerView.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public class WinExplorerViewOptionsView : ColumnViewOptionsView
    {
        public WinExplorerViewStyle Style { get; set; } = WinExplorerViewStyle.Default;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowExpandCollapseButtons { get; set; } = true;
        public bool DrawCheckedItemsAsSelected { get; set; }
    }
}
