// Stand-in for DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation: an action run on each node by TreeListNodesIterator.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool NeedsVisitChildren(TreeListNode node) => true;
        public virtual bool CanContinueIteration(TreeListNode node) => true;
        public virtual void FinalizeOperation() { }
    }
}
