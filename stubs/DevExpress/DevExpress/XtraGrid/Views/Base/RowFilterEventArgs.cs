// Stand-in for DevExpress.XtraGrid.Views.Base.RowFilterEventArgs: lets a handler show or hide one data-source row (Handled = its answer counts).
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }
}
