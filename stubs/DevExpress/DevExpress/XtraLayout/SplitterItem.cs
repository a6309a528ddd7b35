// Stand-in for DevExpress.XtraLayout.SplitterItem: a splitter between layout items.
namespace DevExpress.XtraLayout
{
    public class SplitterItem : BaseLayoutItem
    {
        public SplitterItem() { TextVisible = false; }
        public bool IsCollapsible { get; set; }
        public bool IsCollapsed { get; set; }
    }
}
