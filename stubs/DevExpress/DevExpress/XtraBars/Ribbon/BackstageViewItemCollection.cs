// Stand-in for DevExpress.XtraBars.Ribbon.BackstageViewItemCollection: the items of a BackstageViewControl.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewItemCollection : Collection<BackstageViewItemBase>
    {
        private readonly BackstageViewControl owner;
        public BackstageViewItemCollection(BackstageViewControl owner) { this.owner = owner; }

        public void AddRange(BackstageViewItemBase[] items) { foreach (var i in items) Add(i); }

        protected override void InsertItem(int index, BackstageViewItemBase item)
        {
            base.InsertItem(index, item);
            item.Control = owner;
            owner.OnItemsChanged();
        }
    }
}
