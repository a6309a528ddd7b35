// Stand-in for DevExpress.XtraEditors.Controls.ChangingEventHandler.
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}
