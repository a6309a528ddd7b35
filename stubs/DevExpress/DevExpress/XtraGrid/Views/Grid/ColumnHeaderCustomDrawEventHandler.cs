// Stand-in for DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler.
namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
}
