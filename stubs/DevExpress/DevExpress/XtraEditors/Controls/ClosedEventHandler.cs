// Stand-in for DevExpress.XtraEditors.Controls.ClosedEventHandler.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
}
