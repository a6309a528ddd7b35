// Stand-in for DevExpress.XtraGrid.ColumnSortMode: whether a column sorts by value, by display text, or by CustomColumnSort handlers.
namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}
