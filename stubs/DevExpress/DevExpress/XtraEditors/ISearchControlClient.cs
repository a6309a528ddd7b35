// Stand-in for DevExpress.XtraEditors.ISearchControlClient: a control (e.g. a grid) that a SearchControl filters.
namespace DevExpress.XtraEditors
{
    public interface ISearchControlClient
    {
        /// <summary>Filters the client's rows by the search text (empty text: no filter).</summary>
        void ApplyFindFilter(SearchInfoBase searchInfo);
    }
}
