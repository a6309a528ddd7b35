// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageGroupItemLinkCollection: the item links of a ribbon group.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroupItemLinkCollection : BarItemLinkCollection
    {
    }
}
