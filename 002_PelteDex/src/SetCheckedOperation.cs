using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

/// <summary>
/// Tree list operation that sets the checked state of every visible node.
/// </summary>
internal sealed class SetCheckedOperation : TreeListOperation
{
    private readonly bool checkedState;

    public SetCheckedOperation(bool checkedState)
    {
        this.checkedState = checkedState;
    }

    /// <summary>
    /// The tree list calls this for each node. Hidden nodes, such as ones filtered out, keep their
    /// current checked state.
    /// </summary>
    public override void Execute(TreeListNode node)
    {
        if (node.Visible)
            node.Checked = checkedState;
    }
}
