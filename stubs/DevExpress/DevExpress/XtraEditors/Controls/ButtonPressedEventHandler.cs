// Stand-in for DevExpress.XtraEditors.Controls.ButtonPressedEventHandler.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
