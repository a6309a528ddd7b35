// Stand-in for DevExpress.XtraBars.BarItemLinkCollection: links to bar items shown in one place.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraBars
{
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(item);
            Add(link);
            return link;
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = Add(item);
            link.BeginGroup = beginGroup;
            return link;
        }

        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }

        public void Remove(BarItem item) { foreach (var l in this.Where(l => l.Item == item).ToList()) Remove(l); }
    }
}
