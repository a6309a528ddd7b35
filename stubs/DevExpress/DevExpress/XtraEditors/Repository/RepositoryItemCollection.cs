// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCollection: the in-place editors a grid or tree list holds.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) if (!Contains(i)) Add(i); }
    }
}
