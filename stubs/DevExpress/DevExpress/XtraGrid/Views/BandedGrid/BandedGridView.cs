// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.BandedGridView (a grid view with column bands); callers only import the namespace.
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : GridView
    {
        public BandedGridView() { }
        public BandedGridView(GridControl ownerGrid) : base(ownerGrid) { }
    }
}
