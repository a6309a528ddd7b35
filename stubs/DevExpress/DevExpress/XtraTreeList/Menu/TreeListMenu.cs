// Stand-in for DevExpress.XtraTreeList.Menu.TreeListMenu (a tree list's context menu); callers only import the namespace.
namespace DevExpress.XtraTreeList.Menu
{
    public class TreeListMenu { }
}
