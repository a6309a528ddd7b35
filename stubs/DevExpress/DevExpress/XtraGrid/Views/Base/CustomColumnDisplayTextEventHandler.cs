// Stand-in for DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
}
