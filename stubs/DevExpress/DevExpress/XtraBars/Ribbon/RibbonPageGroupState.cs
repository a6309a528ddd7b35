// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageGroupState: whether a page group is shown expanded or collapsed.
namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonPageGroupState { Auto, Expanded, Collapsed }
}
