// Stand-in for DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventArgs: the newly focused row handle and row object.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int focusedRowHandle, object row) { FocusedRowHandle = focusedRowHandle; Row = row; }
        public int FocusedRowHandle { get; }
        public object Row { get; }
    }
}
