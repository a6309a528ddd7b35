// Stand-in for DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}
