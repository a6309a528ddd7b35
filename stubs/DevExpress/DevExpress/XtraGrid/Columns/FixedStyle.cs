// Stand-in for DevExpress.XtraGrid.Columns.FixedStyle: where a column is anchored.
namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }
}
