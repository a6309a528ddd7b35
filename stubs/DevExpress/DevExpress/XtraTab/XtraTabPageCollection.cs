// Stand-in for DevExpress.XtraTab.XtraTabPageCollection: the pages of an XtraTabControl.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraTab
{
    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        private readonly XtraTabControl owner;
        public XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        public XtraTabPage Add(string text) { var p = new XtraTabPage { Text = text }; Add(p); return p; }
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) if (!Contains(p)) Add(p); }

        public void Move(int newIndex, XtraTabPage page)
        {
            int i = IndexOf(page);
            if (i < 0) return;
            Items.RemoveAt(i);
            Items.Insert(Math.Max(0, Math.Min(newIndex, Items.Count)), page);
            owner.Invalidate();
        }

        protected override void InsertItem(int index, XtraTabPage item)
        {
            base.InsertItem(index, item);
            item.TabControl = owner;
            owner.OnPageAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            var p = this[index];
            base.RemoveItem(index);
            p.TabControl = null;
            owner.OnPageRemoved(p);
        }
    }
}
