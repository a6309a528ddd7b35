// Stand-in for DevExpress.XtraEditors.Controls.SearchMode.
namespace DevExpress.XtraEditors.Controls
{
    public enum SearchMode { OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }
}
