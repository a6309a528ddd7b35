// Stand-in for DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}
