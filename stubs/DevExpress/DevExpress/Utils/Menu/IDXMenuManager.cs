// Stand-in for DevExpress.Utils.Menu.IDXMenuManager: a component that shows the context menus of controls (a RibbonControl or BarManager).
namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}
