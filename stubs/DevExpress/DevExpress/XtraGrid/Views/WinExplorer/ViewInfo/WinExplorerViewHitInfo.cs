// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.ViewInfo.WinExplorerViewHitInfo: what lies under a point of a WinExplorerView.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.WinExplorer.ViewInfo
{
    public class WinExplorerViewHitInfo
    {
        public Point HitPoint { get; set; }
        public WinExplorerView View { get; set; }
        public WinExplorerViewHitTest HitTest { get; set; } = WinExplorerViewHitTest.None;
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public WinExplorerItemViewInfo ItemInfo { get; set; }
        public string GroupText { get; set; }
        public bool InItem => ItemInfo != null;
        public bool InGroupCaption => HitTest == WinExplorerViewHitTest.GroupCaption || HitTest == WinExplorerViewHitTest.GroupCaptionButton;
        public bool IsValid => HitTest != WinExplorerViewHitTest.None;
    }
}
