// Stand-in for DevExpress.Utils.Filtering.LookupUIEditorType: the editor a lookup of a filtering UI shows.
namespace DevExpress.Utils.Filtering
{
    public enum LookupUIEditorType { Default, TokenBox }
}
