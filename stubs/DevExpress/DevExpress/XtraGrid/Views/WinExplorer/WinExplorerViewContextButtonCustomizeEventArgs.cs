// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewContextButtonCustomizeEventArgs: lets a handler set a context item's state for one row.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public class WinExplorerViewContextButtonCustomizeEventArgs : EventArgs
    {
        public WinExplorerViewContextButtonCustomizeEventArgs(ContextItem item, int rowHandle) { Item = item; RowHandle = rowHandle; }

        public ContextItem Item { get; }
        public int RowHandle { get; }
    }
}
