// Stand-in for DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);
}
