// Stand-in for DevExpress.XtraTreeList.TreeListOptionsMenu: which items the tree's context menus offer.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsMenu
    {
        public bool ShowAutoFilterRowItem { get; set; } = true;
    }
}
