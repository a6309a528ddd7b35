// Stand-in for DevExpress.Utils.ToolTipAnchor.
namespace DevExpress.Utils
{
    public enum ToolTipAnchor { Default, BoundsCursor, Object, Cursor }
}
