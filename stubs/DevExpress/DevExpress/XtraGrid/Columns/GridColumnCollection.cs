// Stand-in for DevExpress.XtraGrid.Columns.GridColumnCollection: the columns of a view, found by field name.
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : Collection<GridColumn>
    {
        public GridColumnCollection(ColumnView view) { View = view; }

        public ColumnView View { get; }

        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);

        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn ColumnByName(string columnName) => this.FirstOrDefault(c => c.Name == columnName);

        public GridColumn AddField(string fieldName)
        {
            var c = new GridColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(c);
            c.Visible = true;
            return c;
        }

        public GridColumn AddVisible(string fieldName) => AddField(fieldName);

        public GridColumn AddVisible(string fieldName, string caption)
        {
            var c = AddField(fieldName);
            c.Caption = caption;
            return c;
        }

        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }

        internal int VisibleCount() => this.Count(c => c.Visible);

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = View;
            View?.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            View?.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (var c in this) c.View = null;
            base.ClearItems();
        }
    }
}
