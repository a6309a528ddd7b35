// Stand-in for DevExpress.XtraBars.BarItems: the items a BarManager or RibbonControl holds.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraBars
{
    public class BarItems : Collection<BarItem>
    {
        private readonly BarManager manager;
        public BarItems(BarManager manager) { this.manager = manager; }

        public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public BarItem FindById(int id) => this.FirstOrDefault(i => i.Id == id);

        public void AddRange(BarItem[] items) { foreach (var i in items) if (!Contains(i)) Add(i); }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            if (manager != null) item.Manager = manager;
            if (item.Id < 0) item.Id = this.Max(i => i.Id) + 1;
        }
    }
}
