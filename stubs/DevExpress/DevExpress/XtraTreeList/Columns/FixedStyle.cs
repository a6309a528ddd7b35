// Stand-in for DevExpress.XtraTreeList.Columns.FixedStyle: whether a column is anchored to the left or right edge.
namespace DevExpress.XtraTreeList.Columns
{
    public enum FixedStyle { None, Left, Right }
}
