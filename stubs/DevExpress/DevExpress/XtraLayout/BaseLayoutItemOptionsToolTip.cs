// Stand-in for DevExpress.XtraLayout.BaseLayoutItemOptionsToolTip: tooltip settings of a layout item.
namespace DevExpress.XtraLayout
{
    public class BaseLayoutItemOptionsToolTip
    {
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public bool EnableIconToolTip { get; set; }
        public string IconToolTip { get; set; }
    }
}
