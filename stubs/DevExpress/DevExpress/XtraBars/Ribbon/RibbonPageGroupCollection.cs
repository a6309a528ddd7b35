// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageGroupCollection: the groups of a ribbon page.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage page;
        public RibbonPageGroupCollection(RibbonPage page) { this.page = page; }

        public RibbonPageGroup this[string text] => this.FirstOrDefault(g => g.Text == text);
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }

        protected override void InsertItem(int index, RibbonPageGroup item)
        {
            base.InsertItem(index, item);
            item.Page = page;
        }
    }
}
