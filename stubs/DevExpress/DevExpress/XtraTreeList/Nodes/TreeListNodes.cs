// Stand-in for DevExpress.XtraTreeList.Nodes.TreeListNodes: the child nodes of a TreeList or of a node.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> items = new List<TreeListNode>();

        public TreeListNodes(TreeList treeList, TreeListNode parentNode = null) { TreeList = treeList; ParentNode = parentNode; }

        public TreeList TreeList { get; internal set; }
        public TreeListNode ParentNode { get; }
        public int Count => items.Count;
        public TreeListNode this[int index] => items[index];
        public TreeListNode FirstNode => items.FirstOrDefault();
        public TreeListNode LastNode => items.LastOrDefault();

        /// <summary>Adds a node holding one value per column (unbound mode).</summary>
        public TreeListNode Add(params object[] nodeData)
        {
            var tree = TreeList ?? ParentNode?.TreeList;
            var node = tree != null ? tree.CreateNode(this) : new TreeListNode(0, this);
            node.values = nodeData ?? new object[0];
            Add(node);
            return node;
        }

        internal void Add(TreeListNode node)
        {
            node.Owner = this;
            items.Add(node);
            (TreeList ?? ParentNode?.TreeList)?.RaiseNodeChanged(node, NodeChangeTypeEnum.Add);
        }

        public void Remove(TreeListNode node)
        {
            if (items.Remove(node)) (TreeList ?? ParentNode?.TreeList)?.OnNodeRemoved(node);
        }

        public int IndexOf(TreeListNode node) => items.IndexOf(node);

        internal void Move(TreeListNode node, int index)
        {
            if (!items.Remove(node)) return;
            index = System.Math.Max(0, System.Math.Min(index, items.Count));
            items.Insert(index, node);
        }

        public void Clear()
        {
            var removed = items.ToList();
            items.Clear();
            var tree = TreeList ?? ParentNode?.TreeList;
            foreach (var n in removed) tree?.OnNodeRemoved(n);
        }

        internal void Sort(IComparer<TreeListNode> comparer)
        {
            items.Sort(comparer);
            foreach (var n in items) n.Nodes.Sort(comparer);
        }

        public IEnumerator<TreeListNode> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
