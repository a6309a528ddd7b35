// Stand-in for DevExpress.XtraLayout.Utils.LayoutGroupItemCollection: the items of a layout group; adding one makes the group its parent.
namespace DevExpress.XtraLayout.Utils
{
    public class LayoutGroupItemCollection : BaseItemCollection
    {
        private readonly LayoutGroup owner;
        public LayoutGroupItemCollection(LayoutGroup owner) { this.owner = owner; }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
            owner.Owner?.UpdateLayout();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            owner.Owner?.UpdateLayout();
        }
    }
}
