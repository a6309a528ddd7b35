// Stand-in for DevExpress.XtraGrid.Views.Grid.GridMenuType: which part of a GridView a context menu is for.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
}
