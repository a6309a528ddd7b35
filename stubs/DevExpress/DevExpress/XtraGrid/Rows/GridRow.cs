// Stand-in for DevExpress.XtraGrid.Rows.GridRow (a row of a grid view); callers only import the namespace.
namespace DevExpress.XtraGrid.Rows
{
    public class GridRow { public int RowHandle { get; set; } }
}
