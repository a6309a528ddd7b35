// Stand-in for DevExpress.XtraLayout.LayoutControlOptionsPrint: print appearance of a LayoutControl.
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControlOptionsPrint
    {
        public AppearanceObject AppearanceItem { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemText { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemControl { get; } = new AppearanceObject();
        public AppearanceObject AppearanceGroupCaption { get; } = new AppearanceObject();
    }
}
