// Stand-in for DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
}
