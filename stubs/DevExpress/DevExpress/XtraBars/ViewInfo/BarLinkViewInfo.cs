// Stand-in for DevExpress.XtraBars.ViewInfo.BarLinkViewInfo (how a bar item link is drawn); callers only import the namespace.
namespace DevExpress.XtraBars.ViewInfo
{
    public class BarLinkViewInfo
    {
        public BarItemLink Link { get; set; }
    }
}
