/*
 * Tree list operation that sets every visible node's check box to one fixed value, so hidden nodes
 * keep their current check state.
 */
using DevExpress.XtraTreeList.Nodes.Operations;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    internal class CustomNodeOperation : TreeListOperation
    {
        private readonly bool check;

        public CustomNodeOperation(bool check)
        {
            this.check = check;
        }
        public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if (node.Visible)
                node.Checked = check;
        }
    }
}
