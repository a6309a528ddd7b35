// Stand-in for DevExpress.XtraEditors.Controls.ClosedEventArgs (a drop-down closed, and how).
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
        public PopupCloseMode CloseMode { get; }
    }
}
