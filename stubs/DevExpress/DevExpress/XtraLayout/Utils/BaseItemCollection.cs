// Stand-in for DevExpress.XtraLayout.Utils.BaseItemCollection: a list of layout items.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraLayout.Utils
{
    public class BaseItemCollection : Collection<BaseLayoutItem>
    {
        public BaseLayoutItem FindByName(string name) => this.FirstOrDefault(i => i.Name == name);
        public BaseLayoutItem this[string name] => FindByName(name);
        public int ItemCount => Count;
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) if (!Contains(i)) Add(i); }
    }
}
