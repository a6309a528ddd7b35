// Stand-in for DevExpress.XtraLayout.TabbedControlGroup: tab pages inside a layout.
namespace DevExpress.XtraLayout
{
    public class TabbedControlGroup : TabbedGroup
    {
        public TabbedControlGroup() { }
    }
}
