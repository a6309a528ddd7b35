// Stand-in for DevExpress.XtraLayout.TabbedGroupPageCollection (the tab pages of a tabbed group): adding a page makes the tabbed group hold it.
using System.Collections.ObjectModel;

namespace DevExpress.XtraLayout
{
    public class TabbedGroupPageCollection : Collection<LayoutGroup>
    {
        private readonly TabbedGroup owner;
        public TabbedGroupPageCollection(TabbedGroup owner) { this.owner = owner; }

        public void AddRange(BaseLayoutItem[] pages) { foreach (var p in pages) if (p is LayoutGroup g && !Contains(g)) Add(g); }

        protected override void InsertItem(int index, LayoutGroup item)
        {
            base.InsertItem(index, item);
            item.Parent = null;
            item.tabOwner = owner;
            owner.Owner?.UpdateLayout();
        }
    }
}
