// Stand-in for DevExpress.XtraGrid.Scrolling.ScrollInfo (a grid's scroll bars); callers only import the namespace.
namespace DevExpress.XtraGrid.Scrolling
{
    public class ScrollInfo { public bool VScrollVisible { get; set; } public bool HScrollVisible { get; set; } }
}
