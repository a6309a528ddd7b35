// Stand-in for DevExpress.XtraGrid.Views.Grid.RowClickEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
}
