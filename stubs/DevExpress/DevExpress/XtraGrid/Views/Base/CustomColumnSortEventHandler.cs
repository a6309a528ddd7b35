// Stand-in for DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
}
