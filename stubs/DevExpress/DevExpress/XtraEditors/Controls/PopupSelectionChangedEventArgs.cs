// Stand-in for DevExpress.XtraEditors.Controls.PopupSelectionChangedEventArgs: the row picked in a lookup's drop-down.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class PopupSelectionChangedEventArgs : EventArgs
    {
        public PopupSelectionChangedEventArgs(int recordIndex, object record) { RecordIndex = recordIndex; Record = record; }
        public int RecordIndex { get; }
        public object Record { get; }
    }
}
