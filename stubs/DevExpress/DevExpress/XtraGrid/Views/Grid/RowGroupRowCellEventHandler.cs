// Stand-in for DevExpress.XtraGrid.Views.Grid.RowGroupRowCellEventHandler.
namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowGroupRowCellEventHandler(object sender, RowGroupRowCellEventArgs e);
}
