// Stand-in for DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
}
