// Stand-in for DevExpress.XtraBars.BarCheckItem: a bar item with a check state toggled by a click.
namespace DevExpress.XtraBars
{
    public class BarCheckItem : BarBaseButtonItem
    {
        private bool isChecked;

        public bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; Down = value; CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); OnItemChanged(); }
        }

        public bool BindableChecked { get => Checked; set => Checked = value; }

        public event ItemClickEventHandler CheckedChanged;

        protected override void OnClick(BarItemLink link)
        {
            Checked = !Checked;
            base.OnClick(link);
        }
    }
}
