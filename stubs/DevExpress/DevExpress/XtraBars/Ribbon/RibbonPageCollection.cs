// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageCollection: the pages of a ribbon.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl ribbon;
        public RibbonPageCollection(RibbonControl ribbon) { this.ribbon = ribbon; }

        public RibbonPage this[string text] => this.FirstOrDefault(p => p.Text == text);
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }

        protected override void InsertItem(int index, RibbonPage item)
        {
            base.InsertItem(index, item);
            item.Ribbon = ribbon;
            ribbon.OnItemsChanged();
        }
    }
}
