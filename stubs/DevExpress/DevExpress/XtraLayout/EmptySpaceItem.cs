// Stand-in for DevExpress.XtraLayout.EmptySpaceItem: blank space in a layout.
namespace DevExpress.XtraLayout
{
    public class EmptySpaceItem : LayoutControlItem
    {
        public EmptySpaceItem() { TextVisible = false; }
        public EmptySpaceItem(LayoutControlGroup parent) : this() { parent?.AddItem(this); }
    }
}
