// Stand-in for DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}
