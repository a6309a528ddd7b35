// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.ViewInfo.WinExplorerItemViewInfo: where and how one item is drawn.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.WinExplorer.ViewInfo
{
    public class WinExplorerItemViewInfo
    {
        public WinExplorerItemViewInfo(WinExplorerView view, int rowHandle, Rectangle bounds, bool selected)
        {
            View = view; Bounds = bounds; IsSelected = selected;
            Row = new RowInfo(rowHandle, view.GetRow(rowHandle));
            ImageBounds = view.ImageBounds(rowHandle, bounds);
            CheckBoxBounds = view.CheckBoxBounds(bounds);
            Text = view.ColumnSet.TextColumn != null ? view.GetRowCellDisplayText(rowHandle, view.ColumnSet.TextColumn) : string.Empty;
            Description = view.ColumnSet.DescriptionColumn != null ? view.GetRowCellDisplayText(rowHandle, view.ColumnSet.DescriptionColumn) : string.Empty;
        }

        public WinExplorerView View { get; }
        public Rectangle Bounds { get; }
        public bool IsSelected { get; }
        public bool IsPressed { get; set; }
        public bool IsHovered { get; set; }
        public RowInfo Row { get; }
        public Rectangle ImageBounds { get; }
        public Rectangle CheckBoxBounds { get; }
        public string Text { get; }
        public string Description { get; }

        public class RowInfo
        {
            public RowInfo(int rowHandle, object rowKey) { RowHandle = rowHandle; RowKey = rowKey; }
            public int RowHandle { get; }
            public object RowKey { get; }
        }
    }
}
