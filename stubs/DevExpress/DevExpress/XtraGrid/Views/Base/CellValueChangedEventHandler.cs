// Stand-in for DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}
