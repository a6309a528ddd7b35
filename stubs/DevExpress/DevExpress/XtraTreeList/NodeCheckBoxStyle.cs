// Stand-in for DevExpress.XtraTreeList.NodeCheckBoxStyle: the check box kind of a node (or of the root level).
namespace DevExpress.XtraTreeList
{
    public enum NodeCheckBoxStyle { Default, None, Check, Radio }
}
