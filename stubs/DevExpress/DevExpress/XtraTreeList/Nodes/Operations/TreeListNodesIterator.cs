// Stand-in for DevExpress.XtraTreeList.Nodes.Operations.TreeListNodesIterator: runs a TreeListOperation over a tree's nodes.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public class TreeListNodesIterator
    {
        private readonly TreeList treeList;
        public TreeListNodesIterator(TreeList treeList) { this.treeList = treeList; }

        public void DoOperation(TreeListOperation operation) { DoOperation(operation, treeList.Nodes); operation.FinalizeOperation(); }

        public void DoOperation(TreeListOperation operation, TreeListNodes nodes) => Walk(operation, nodes);

        public void DoLocalOperation(TreeListOperation operation, TreeListNodes nodes)
        {
            foreach (var n in nodes) { if (!operation.CanContinueIteration(n)) break; operation.Execute(n); }
        }

        private bool Walk(TreeListOperation op, TreeListNodes nodes)
        {
            foreach (var n in nodes)
            {
                if (!op.CanContinueIteration(n)) return false;
                op.Execute(n);
                if (op.NeedsVisitChildren(n) && !Walk(op, n.Nodes)) return false;
            }
            return true;
        }
    }
}
