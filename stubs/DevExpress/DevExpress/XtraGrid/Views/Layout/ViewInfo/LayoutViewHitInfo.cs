// Stand-in for DevExpress.XtraGrid.Views.Layout.ViewInfo.LayoutViewHitInfo (what lies under a point of a layout view); callers only import the namespace.
namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    public class LayoutViewHitInfo { public int RowHandle { get; set; } }
}
