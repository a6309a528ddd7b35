// Stand-in for DevExpress.XtraEditors.Controls.ClosedEventArgs / ClosedEventHandler / PopupCloseMode.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
        public PopupCloseMode CloseMode { get; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
}
