// Stand-in for DevExpress.XtraTreeList.Columns.TreeListColumnCollection: the columns of a TreeList, found by index or field name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> items = new List<TreeListColumn>();
        private readonly TreeList treeList;

        public TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }

        public int Count => items.Count;
        public TreeListColumn this[int index] => index >= 0 && index < items.Count ? items[index] : null;
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);

        public TreeListColumn ColumnByFieldName(string fieldName) => items.FirstOrDefault(c => c.FieldName == fieldName);
        public TreeListColumn ColumnByName(string name) => items.FirstOrDefault(c => c.Name == name);

        public TreeListColumn Add()
        {
            var c = new TreeListColumn();
            Add(c);
            return c;
        }

        public void Add(TreeListColumn column)
        {
            if (items.Contains(column)) return;
            column.TreeList = treeList;
            items.Add(column);
            treeList?.Invalidate();
        }

        public TreeListColumn AddField(string fieldName)
        {
            var c = new TreeListColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(c);
            c.Visible = true;
            c.VisibleIndex = items.Count(x => x.Visible) - 1;
            return c;
        }

        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }

        public void Remove(TreeListColumn column) { if (items.Remove(column)) column.TreeList = null; }
        public void Clear() { foreach (var c in items) c.TreeList = null; items.Clear(); }
        public int IndexOf(TreeListColumn column) => items.IndexOf(column);

        public IEnumerator<TreeListColumn> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
