// Stand-in for DevExpress.XtraGrid.Columns.OptionsColumnFilter: filter settings of a column.
namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
    }
}
