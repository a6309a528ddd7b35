// Stand-in for DevExpress.XtraGrid.Views.Card.CardView (rows shown as cards); callers only import the namespace, so it is a plain column view here.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : ColumnView
    {
        public CardView() { }
        public CardView(GridControl ownerGrid) : base(ownerGrid) { }
    }
}
