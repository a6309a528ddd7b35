// Stand-in for DevExpress.XtraGrid.ColumnFilterMode: whether a column filters by its values or by its display texts.
namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }
}
