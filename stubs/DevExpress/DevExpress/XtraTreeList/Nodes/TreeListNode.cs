// Stand-in for DevExpress.XtraTreeList.Nodes.TreeListNode: a node of a TreeList with one value per column, child nodes and a check state.
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private CheckState checkState;
        private bool expanded;
        private bool visible = true;
        internal object[] values;

        protected internal TreeListNode(int id, TreeListNodes owner)
        {
            Id = id;
            Owner = owner;
            Nodes = new TreeListNodes(owner?.TreeList, this);
        }

        public int Id { get; internal set; }
        public TreeListNodes Owner { get; internal set; }
        public TreeListNodes Nodes { get; }
        public TreeList TreeList => Owner?.TreeList;
        public TreeListNode ParentNode => Owner?.ParentNode;
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int SelectImageIndex { get; set; } = -1;
        public int StateImageIndex { get; set; } = -1;
        public bool HasChildren => Nodes.Count > 0;
        public bool Selected => TreeList?.FocusedNode == this;
        public bool Focused => TreeList?.FocusedNode == this;
        public TreeListNode PrevNode { get { int i = Owner?.IndexOf(this) ?? -1; return i > 0 ? Owner[i - 1] : null; } }
        public TreeListNode NextNode { get { int i = Owner?.IndexOf(this) ?? -1; return i >= 0 && i < Owner.Count - 1 ? Owner[i + 1] : null; } }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;

        /// <summary>The data-source row this node stands for (bound mode), or null.</summary>
        internal object DataRecord { get; set; }

        public bool Visible { get => visible; set { visible = value; TreeList?.Invalidate(); } }

        public bool Expanded
        {
            get => expanded;
            set { if (expanded == value) return; expanded = value; TreeList?.RaiseNodeChanged(this, NodeChangeTypeEnum.Expanded); }
        }

        public void Expand() => Expanded = true;
        public void Collapse() => Expanded = false;
        public void ExpandAll() { Expanded = true; foreach (var n in Nodes) n.ExpandAll(); }

        public bool Checked
        {
            get => checkState == CheckState.Checked;
            set => CheckState = value ? CheckState.Checked : CheckState.Unchecked;
        }

        public CheckState CheckState
        {
            get => checkState;
            set
            {
                if (checkState == value) return;
                checkState = value;
                var tree = TreeList;
                if (tree != null && tree.OptionsBehavior.AllowRecursiveNodeChecking && value != CheckState.Indeterminate)
                    foreach (var child in Nodes) child.CheckState = value;
                tree?.RaiseNodeChanged(this, NodeChangeTypeEnum.CheckedState);
            }
        }

        public object GetValue(int columnIndex) => TreeList?.GetNodeValue(this, columnIndex);
        public object GetValue(string fieldName) => TreeList?.GetNodeValue(this, TreeList.Columns.IndexOf(TreeList.Columns[fieldName]), fieldName);
        public object GetValue(TreeListColumn column) => column == null ? null : GetValue(column.AbsoluteIndex);
        public object this[object columnId]
        {
            get => columnId is int i ? GetValue(i) : columnId is TreeListColumn c ? GetValue(c) : GetValue(Convert.ToString(columnId));
            set { if (columnId is int i) SetValue(i, value); else if (columnId is TreeListColumn c) SetValue(c, value); else SetValue(Convert.ToString(columnId), value); }
        }

        public void SetValue(int columnIndex, object value) => TreeList?.SetNodeValue(this, columnIndex, value);
        public void SetValue(string fieldName, object value) => TreeList?.SetNodeValue(this, TreeList.Columns.IndexOf(TreeList.Columns[fieldName]), value, fieldName);
        public void SetValue(TreeListColumn column, object value) { if (column != null) SetValue(column.AbsoluteIndex, value); }

        public string GetDisplayText(int columnIndex) => Convert.ToString(GetValue(columnIndex)) ?? string.Empty;
        public string GetDisplayText(string fieldName) => Convert.ToString(GetValue(fieldName)) ?? string.Empty;
        public string GetDisplayText(TreeListColumn column) => Convert.ToString(GetValue(column)) ?? string.Empty;

        public override string ToString() => GetDisplayText(0);
    }
}
