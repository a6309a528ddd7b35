// Stand-in for DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitInfo (what lies under a point of a ribbon); callers only import the namespace.
namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public class RibbonHitInfo { public DevExpress.XtraBars.BarItemLink Item { get; set; } }
}
