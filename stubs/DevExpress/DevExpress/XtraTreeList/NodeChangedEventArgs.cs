// Stand-in for DevExpress.XtraTreeList.NodeChangedEventArgs: the changed node and what changed.
using System;
using DevExpress.XtraTreeList.Nodes;
namespace DevExpress.XtraTreeList
{
    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node) { ChangeType = changeType; }
        public NodeChangeTypeEnum ChangeType { get; }
    }
}
