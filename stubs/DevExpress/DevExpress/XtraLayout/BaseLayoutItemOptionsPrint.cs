// Stand-in for DevExpress.XtraLayout.BaseLayoutItemOptionsPrint: how a layout item is printed.
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItemOptionsPrint
    {
        public bool AllowPrint { get; set; } = true;
        public AppearanceObject AppearanceItem { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemText { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemControl { get; } = new AppearanceObject();
    }
}
