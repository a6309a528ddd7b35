// Stand-in for DevExpress.XtraGrid.Views.Layout.LayoutView (rows shown as cards with a field layout); callers only import the namespace, so it is a plain column view here.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutView : ColumnView
    {
        public LayoutView() { }
        public LayoutView(GridControl ownerGrid) : base(ownerGrid) { }
    }
}
