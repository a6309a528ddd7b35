// Stand-in for DevExpress.XtraEditors.Controls.ProcessNewValueEventArgs (typed text that matches no lookup row).
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class ProcessNewValueEventArgs : EventArgs
    {
        public ProcessNewValueEventArgs(object displayValue) { DisplayValue = displayValue; }
        public object DisplayValue { get; set; }
        public bool Handled { get; set; }
    }
}
