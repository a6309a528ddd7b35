// Stand-in for DevExpress.XtraEditors.Controls.ProcessNewValueEventHandler.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ProcessNewValueEventHandler(object sender, ProcessNewValueEventArgs e);
}
