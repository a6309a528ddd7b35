// Stand-in for DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle: the default check box kind of the nodes.
namespace DevExpress.XtraTreeList
{
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }
}
