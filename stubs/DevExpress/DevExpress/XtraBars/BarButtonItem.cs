// Stand-in for DevExpress.XtraBars.BarButtonItem: a clickable ribbon/bar button.
namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }

        public BarButtonStyle ButtonStyle { get; set; } = BarButtonStyle.Default;
        public bool ActAsDropDown { get; set; }
        public System.ComponentModel.Component DropDownControl { get; set; }

        protected override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check) Down = !(Down && AllowAllUp) || !Down;
            base.OnClick(link);
        }
    }
}
