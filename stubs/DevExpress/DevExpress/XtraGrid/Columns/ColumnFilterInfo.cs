// Stand-in for DevExpress.XtraGrid.Columns.ColumnFilterInfo: a column's filter condition (a criteria string; empty = no filter).
namespace DevExpress.XtraGrid.Columns
{
    public class ColumnFilterInfo
    {
        public static readonly ColumnFilterInfo Empty = new ColumnFilterInfo();

        public ColumnFilterInfo() : this(string.Empty) { }
        public ColumnFilterInfo(string filterString) { FilterString = filterString ?? string.Empty; }
        public ColumnFilterInfo(string filterString, string displayText) : this(filterString) { DisplayText = displayText; }

        public string FilterString { get; }
        public string DisplayText { get; set; }
        public bool IsEmpty => string.IsNullOrWhiteSpace(FilterString);

        internal FilterCriteria Criteria => FilterCriteria.Parse(FilterString);
    }
}
