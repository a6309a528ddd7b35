// Stand-in for DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
}
