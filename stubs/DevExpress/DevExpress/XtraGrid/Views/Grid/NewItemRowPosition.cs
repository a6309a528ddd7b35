// Stand-in for DevExpress.XtraGrid.Views.Grid.NewItemRowPosition: where a GridView shows its new-item row.
using System;
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }
}
