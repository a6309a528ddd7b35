// Stand-in for DevExpress.XtraEditors.SearchInfoBase : what a SearchControl asks its client to find.

namespace DevExpress.XtraEditors
{
    public class SearchInfoBase
    {
        public SearchInfoBase(string searchText) { SearchText = searchText ?? string.Empty; }
        public string SearchText { get; }
    }
}
