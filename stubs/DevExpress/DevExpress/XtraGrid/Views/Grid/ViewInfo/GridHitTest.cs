// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.
using System;
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnPanel, Row, RowCell, EmptyRow, RowIndicator, GroupPanel, Footer }
}
