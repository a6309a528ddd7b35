// Stand-in for DevExpress.XtraGrid.Views.Layout.Events.CardClickEventArgs: the clicked card (row) of a layout view.
using System;

namespace DevExpress.XtraGrid.Views.Layout.Events
{
    public class CardClickEventArgs : EventArgs
    {
        public CardClickEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
}
