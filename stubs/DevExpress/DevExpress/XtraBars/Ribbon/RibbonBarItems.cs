// Stand-in for DevExpress.XtraBars.Ribbon.RibbonBarItems: the bar items a RibbonControl holds.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonBarItems : BarItems
    {
        private readonly RibbonControl ribbon;
        public RibbonBarItems(RibbonControl ribbon) : base(ribbon.Manager) { this.ribbon = ribbon; }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.Changed += (s, e) => ribbon.OnItemsChanged();
            ribbon.OnItemsChanged();
        }
    }
}
