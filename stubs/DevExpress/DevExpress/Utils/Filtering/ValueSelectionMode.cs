// Stand-in for DevExpress.Utils.Filtering.ValueSelectionMode: whether a lookup of a filtering UI takes one value or several.
namespace DevExpress.Utils.Filtering
{
    public enum ValueSelectionMode { Default, Single }
}
