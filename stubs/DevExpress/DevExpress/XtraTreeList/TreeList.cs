// Stand-in for DevExpress.XtraTreeList.TreeList: a tree of nodes with columns, either filled by Nodes.Add (unbound) or built from a DataSource by KeyFieldName/ParentFieldName; focus, check and node changes raise the real events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeList : Control, ISupportInitialize
    {
        private object dataSource;
        private IList list;
        private TreeListNode focusedNode;
        private int nextId;
        private int lockCount;
        private int sortCount;
        private int topIndex;
        private readonly List<KeyValuePair<Rectangle, TreeListNode>> rows = new List<KeyValuePair<Rectangle, TreeListNode>>();

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public object RootValue { get; set; } = 0;
        public string DataMember { get; set; } = string.Empty;

        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; } = new TreeListOptionsDragAndDrop();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        /// <summary>The in-place editor open in a cell; this stand-in edits cells through SetValue only, so none is open.</summary>
        public DevExpress.XtraEditors.BaseEdit ActiveEditor => null;
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; } = ShowButtonModeEnum.Default;
        public object SelectImageList { get; set; }
        public object StateImageList { get; set; }
        public object ColumnsImageList { get; set; }
        public int TreeLevelWidth { get; set; } = 18;
        public int MinWidth { get; set; } = 20;
        public int RowHeight { get; set; } = -1;

        public event NodeChangedEventHandler NodeChanged;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterCheckNode;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        public DevExpress.XtraTreeList.Nodes.Operations.TreeListNodesIterator NodesIterator => new DevExpress.XtraTreeList.Nodes.Operations.TreeListNodesIterator(this);
        public void ClearNodes() { Nodes.Clear(); SetFocusedNode(null); Invalidate(); }
        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive)
        {
            if (node == null) return;
            node.CheckState = state;
            if (recursive && !OptionsBehavior.AllowRecursiveNodeChecking) foreach (var child in node.Nodes) SetNodeCheckState(child, state, true);
        }

        /// <summary>Asks handlers which repository item edits a node's cell (the CustomNodeCellEdit event).</summary>
        public DevExpress.XtraEditors.Repository.RepositoryItem GetNodeCellEditor(TreeListNode node, TreeListColumn column)
        {
            var e = new GetCustomNodeCellEditEventArgs(node, column, column?.ColumnEdit);
            CustomNodeCellEdit?.Invoke(this, e);
            return e.RepositoryItem;
        }

        /// <summary>The text a node's cell shows: its value as text, changed by CustomColumnDisplayText handlers.</summary>
        public string GetNodeDisplayText(TreeListNode node, TreeListColumn column)
        {
            var e = new CustomColumnDisplayTextEventArgs(node, column, node.GetValue(column), node.GetDisplayText(column));
            CustomColumnDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }

        public void RefreshNode(TreeListNode node) => Invalidate();
        public void RefreshCell(TreeListNode node, TreeListColumn column) => Invalidate();
        public void RefreshEditor(bool updateEditorValue) => Invalidate();
        public bool PostEditor() => true;

        /// <summary>Sizes every visible column to its widest text (caption or node cell text).</summary>
        public void BestFitColumns()
        {
            foreach (var c in Columns.Where(c => c.Visible))
            {
                int w = TextRenderer.MeasureText(c.Caption ?? string.Empty, Font).Width;
                foreach (var n in AllNodes()) w = Math.Max(w, TextRenderer.MeasureText(GetNodeDisplayText(n, c) ?? string.Empty, Font).Width);
                c.Width = w + 8;
            }
            Invalidate();
        }

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is IBindingList oldList) oldList.ListChanged -= OnListChanged;
                dataSource = value;
                if (dataSource is IBindingList newList) newList.ListChanged += OnListChanged;
                RefreshDataSource();
            }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (lockCount > 0) return;
            if (InvokeRequired) BeginInvoke(new Action(RefreshDataSource)); else RefreshDataSource();
        }

        public bool IsLoading => lockCount > 0;
        public void BeginInit() => lockCount++;
        public void EndInit() { if (lockCount > 0) lockCount--; if (lockCount == 0 && dataSource != null) RefreshDataSource(); }
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0) lockCount--; if (lockCount == 0) Invalidate(); }
        public void BeginUnboundLoad() => lockCount++;
        public void EndUnboundLoad() => EndUpdate();
        public void ForceInitialize() { if (dataSource != null && list == null) RefreshDataSource(); }

        /// <summary>Rebuilds the nodes from the bound list: a row whose ParentFieldName value is another row's KeyFieldName value is its child.</summary>
        public void RefreshDataSource()
        {
            object focusedRecord = focusedNode?.DataRecord;
            list = ListSourceHelper.GetList(dataSource, DataMember);
            Nodes.Clear();
            nextId = 0;
            if (list == null) { SetFocusedNode(null); Invalidate(); return; }
            if (Columns.Count == 0) PopulateColumns();
            var byKey = new Dictionary<object, TreeListNode>();
            var created = new List<TreeListNode>();
            for (int i = 0; i < list.Count; i++)
            {
                var node = new TreeListNode(i, null) { DataRecord = list[i] };
                node.Nodes.TreeList = this;
                created.Add(node);
                var key = ListSourceHelper.GetValue(list[i], KeyFieldName);
                if (key != null && !byKey.ContainsKey(key)) byKey[key] = node;
            }
            nextId = list.Count;
            lockCount++;
            try
            {
                foreach (var node in created)
                {
                    var parentKey = ListSourceHelper.GetValue(node.DataRecord, ParentFieldName);
                    if (parentKey != null && byKey.TryGetValue(parentKey, out var parent) && parent != node) parent.Nodes.Add(node);
                    else Nodes.Add(node);
                }
            }
            finally { lockCount--; }
            SetFocusedNode(created.FirstOrDefault(n => focusedRecord != null && Equals(n.DataRecord, focusedRecord)) ?? Nodes.FirstNode);
            Invalidate();
        }

        public void PopulateColumns()
        {
            Columns.Clear();
            foreach (PropertyDescriptor pd in ListSourceHelper.GetItemProperties(list))
            {
                if (!pd.IsBrowsable) continue;
                var c = Columns.AddField(pd.Name);
                c.Caption = pd.DisplayName;
                if (!OptionsBehavior.PopulateServiceColumns && (pd.Name == KeyFieldName || pd.Name == ParentFieldName)) c.Visible = false;
            }
        }

        internal TreeListNode CreateNode(TreeListNodes owner) => new TreeListNode(nextId++, owner);

        internal object GetNodeValue(TreeListNode node, int columnIndex, string fieldName = null)
        {
            var unbound = fieldName != null ? Columns[fieldName] : Columns[columnIndex];
            if (unbound?.UnboundDataType != null)
            {
                var e = new TreeListCustomColumnDataEventArgs(unbound, node, node.DataRecord, null, true);
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            if (node.DataRecord != null) return ListSourceHelper.GetValue(node.DataRecord, fieldName ?? Columns[columnIndex]?.FieldName);
            return node.values != null && columnIndex >= 0 && columnIndex < node.values.Length ? node.values[columnIndex] : null;
        }

        internal void SetNodeValue(TreeListNode node, int columnIndex, object value, string fieldName = null)
        {
            if (node.DataRecord != null)
            {
                if (!ListSourceHelper.SetValue(node.DataRecord, fieldName ?? Columns[columnIndex]?.FieldName, value)) return;
            }
            else
            {
                if (columnIndex < 0) return;
                if (node.values == null || node.values.Length <= columnIndex) Array.Resize(ref node.values, Math.Max(columnIndex + 1, Columns.Count));
                node.values[columnIndex] = value;
            }
            var column = fieldName != null ? Columns[fieldName] : columnIndex >= 0 && columnIndex < Columns.Count ? Columns[columnIndex] : null;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, column, value));
            Invalidate();
        }

        // lookups
        public object GetDataRecordByNode(TreeListNode node) => node?.DataRecord;
        public object GetRow(int nodeId) => AllNodes().FirstOrDefault(n => n.Id == nodeId)?.DataRecord;
        public TreeListNode FindNodeByID(int nodeId) => AllNodes().FirstOrDefault(n => n.Id == nodeId);
        public TreeListNode FindNodeByKeyID(object keyID) => AllNodes().FirstOrDefault(n => n.DataRecord != null && Equals(ListSourceHelper.GetValue(n.DataRecord, KeyFieldName), keyID));
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => AllNodes().FirstOrDefault(n => Equals(n.GetValue(fieldName), value));
        public int GetNodeIndex(TreeListNode node) => node?.Owner?.IndexOf(node) ?? -1;

        public void SetNodeIndex(TreeListNode node, int index)
        {
            if (node?.Owner == null) return;
            node.Owner.Move(node, index);
            RaiseNodeChanged(node, NodeChangeTypeEnum.User1);
        }

        public IEnumerable<TreeListNode> GetNodeList() => AllNodes();

        internal IEnumerable<TreeListNode> AllNodes()
        {
            IEnumerable<TreeListNode> Walk(TreeListNodes nodes) { foreach (var n in nodes) { yield return n; foreach (var c in Walk(n.Nodes)) yield return c; } }
            return Walk(Nodes).ToList();
        }

        private List<TreeListNode> VisibleNodes()
        {
            var result = new List<TreeListNode>();
            void Walk(TreeListNodes nodes) { foreach (var n in nodes) { if (!n.Visible) continue; result.Add(n); if (n.Expanded) Walk(n.Nodes); } }
            Walk(Nodes);
            return result;
        }

        public TreeListNode GetNodeByVisibleIndex(int visibleIndex) { var v = VisibleNodes(); return visibleIndex >= 0 && visibleIndex < v.Count ? v[visibleIndex] : null; }
        public int GetVisibleIndexByNode(TreeListNode node) => VisibleNodes().IndexOf(node);
        public int VisibleNodesCount => VisibleNodes().Count;
        public int AllNodesCount => AllNodes().Count();

        // focus
        public TreeListNode FocusedNode { get => focusedNode; set => SetFocusedNode(value); }

        public void SetFocusedNode(TreeListNode node)
        {
            if (focusedNode == node) return;
            var old = focusedNode;
            focusedNode = node;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            Invalidate();
        }

        public void MakeNodeVisible(TreeListNode node)
        {
            for (var p = node?.ParentNode; p != null; p = p.ParentNode) p.Expanded = true;
            int i = GetVisibleIndexByNode(node);
            if (i >= 0 && i < topIndex) topIndex = i;
            Invalidate();
        }

        // checking, expanding
        public void CheckAll() { foreach (var n in AllNodes()) n.Checked = true; }
        public void UncheckAll() { foreach (var n in AllNodes()) n.Checked = false; }
        public List<TreeListNode> GetAllCheckedNodes() => AllNodes().Where(n => n.Checked).ToList();
        public void ExpandAll() { foreach (var n in AllNodes()) n.Expanded = true; }
        public void CollapseAll() { foreach (var n in AllNodes()) n.Expanded = false; }

        // sorting
        public void BeginSort() => sortCount++;
        public void EndSort() { if (sortCount > 0) sortCount--; if (sortCount == 0) Sort(); }

        private void Sort()
        {
            var sortCols = Columns.Where(c => c.SortOrder != SortOrder.None).ToList();
            if (sortCols.Count == 0) return;
            Nodes.Sort(Comparer<TreeListNode>.Create((a, b) =>
            {
                foreach (var c in sortCols)
                {
                    int r;
                    if (c.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                    {
                        var e = new CustomColumnSortEventArgs(a, b, a.GetValue(c), b.GetValue(c), c, c.SortOrder);
                        CustomColumnSort(this, e);
                        r = e.Result;
                    }
                    else r = string.Compare(a.GetDisplayText(c), b.GetDisplayText(c), StringComparison.CurrentCulture);
                    if (r != 0) return c.SortOrder == SortOrder.Descending ? -r : r;
                }
                return 0;
            }));
            Invalidate();
        }

        internal void RaiseNodeChanged(TreeListNode node, NodeChangeTypeEnum changeType)
        {
            if (lockCount > 0 && changeType == NodeChangeTypeEnum.Add) return;
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, changeType));
            if (changeType == NodeChangeTypeEnum.Expanded) (node.Expanded ? AfterExpand : AfterCollapse)?.Invoke(this, new NodeEventArgs(node));
            Invalidate();
        }

        internal void OnNodeRemoved(TreeListNode node)
        {
            if (focusedNode != null && (focusedNode == node || IsDescendant(focusedNode, node))) SetFocusedNode(Nodes.FirstNode);
            if (lockCount == 0) NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, NodeChangeTypeEnum.Remove));
            Invalidate();
        }

        private static bool IsDescendant(TreeListNode node, TreeListNode ancestor)
        {
            for (var p = node.ParentNode; p != null; p = p.ParentNode) if (p == ancestor) return true;
            return false;
        }

        // drawing + mouse
        private int LineHeight => RowHeight > 0 ? RowHeight : Font.Height + 6;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (lockCount > 0) return;
            rows.Clear();
            var g = e.Graphics;
            var cols = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            int y = 0, colWidth = cols.Count == 0 ? Width : Math.Max(1, Width / cols.Count);
            if (OptionsView.ShowColumns)
            {
                int x = 0;
                foreach (var c in cols)
                {
                    var r = new Rectangle(x, 0, colWidth, LineHeight);
                    g.FillRectangle(SystemBrushes.Control, r);
                    TextRenderer.DrawText(g, c.Caption, Font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    x += colWidth;
                }
                y += LineHeight;
            }
            foreach (var node in VisibleNodes().Skip(topIndex))
            {
                if (y > Height) break;
                var rowRect = new Rectangle(0, y, Width, LineHeight);
                if (node == focusedNode) g.FillRectangle(SystemBrushes.Highlight, rowRect);
                int x = node.Level * TreeLevelWidth;
                if (OptionsView.ShowRoot || node.Level > 0) { if (node.HasChildren) TextRenderer.DrawText(g, node.Expanded ? "-" : "+", Font, new Rectangle(x, y, TreeLevelWidth, LineHeight), ForeColor); x += TreeLevelWidth; }
                if (OptionsView.ShowCheckBoxes)
                {
                    var state = node.CheckState == CheckState.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal
                        : node.CheckState == CheckState.Indeterminate ? System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
                    CheckBoxRenderer.DrawCheckBox(g, new Point(x + 2, y + (LineHeight - 13) / 2), state);
                    x += 18;
                }
                var imgArgs = new CustomDrawNodeImagesEventArgs(node, g, new Rectangle(x, y, 16, LineHeight));
                CustomDrawNodeImages?.Invoke(this, imgArgs);
                int cx = x;
                foreach (var c in cols)
                {
                    var r = new Rectangle(cx, y, (c == cols[0] ? colWidth - x : colWidth), LineHeight);
                    var cell = new CustomDrawNodeCellEventArgs(g, node, c, r, new DevExpress.Utils.AppearanceObject { Font = Font }, node.GetValue(c), GetNodeDisplayText(node, c));
                    CustomDrawNodeCell?.Invoke(this, cell);
                    if (cell.Handled) { cx = c == cols[0] ? colWidth : cx + colWidth; continue; }
                    TextRenderer.DrawText(g, cell.CellText, cell.Appearance.Font, r, node == focusedNode ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    cx = c == cols[0] ? colWidth : cx + colWidth;
                }
                rows.Add(new KeyValuePair<Rectangle, TreeListNode>(rowRect, node));
                y += LineHeight;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            foreach (var row in rows)
            {
                if (!row.Key.Contains(e.Location)) continue;
                var node = row.Value;
                int x = node.Level * TreeLevelWidth;
                if ((OptionsView.ShowRoot || node.Level > 0))
                {
                    if (node.HasChildren && e.X >= x && e.X < x + TreeLevelWidth) { node.Expanded = !node.Expanded; return; }
                    x += TreeLevelWidth;
                }
                SetFocusedNode(node);
                if (OptionsView.ShowCheckBoxes && e.X >= x && e.X < x + 18)
                {
                    node.Checked = !node.Checked;
                    AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
                }
                return;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            topIndex = Math.Max(0, Math.Min(VisibleNodesCount - 1, topIndex - Math.Sign(e.Delta) * 3));
            Invalidate();
        }
    }
}
