// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit: lookup settings with drop-down columns.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public RepositoryItemLookUpEdit()
        {
            Columns.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName => "LookUpEdit";
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;

        /// <summary>Raised when a row is picked in the drop-down (sender: the editor).</summary>
        public event System.EventHandler<PopupSelectionChangedEventArgs> SelectionChanged;
        protected internal void RaiseSelectionChanged(PopupSelectionChangedEventArgs e) => SelectionChanged?.Invoke(OwnerEdit ?? (object)this, e);
        public int PopupWidth { get => PopupFormSize.Width; set => PopupFormSize = new System.Drawing.Size(value, PopupFormSize.Height); }
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public BestFitMode BestFitMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public int DropDownItemHeight { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowNullInput { get; set; }
        public bool CaseSensitiveSearch { get; set; }

        /// <summary>Rows in drop-down order: sorted by the first column that has a sort order.</summary>
        public IList GetSortedRows()
        {
            var rows = GetRows();
            var sortCol = Columns.FirstOrDefault(c => c.SortOrder != ColumnSortOrder.None);
            if (sortCol == null) return rows;
            var list = rows.Cast<object>().ToList();
            var cmp = Comparer<object>.Create((a, b) => Comparer.Default.Compare(GetFieldValue(a, sortCol.FieldName), GetFieldValue(b, sortCol.FieldName)));
            list.Sort(cmp);
            if (sortCol.SortOrder == ColumnSortOrder.Descending) list.Reverse();
            return list;
        }

        /// <summary>Text of a row in the drop-down: the visible columns' values, else the display member.</summary>
        public string GetRowText(object row)
        {
            var cols = Columns.Where(c => c.Visible).ToList();
            if (cols.Count == 0) return System.Convert.ToString(GetDisplayValue(row)) ?? string.Empty;
            return string.Join("    ", cols.Select(c => System.Convert.ToString(GetFieldValue(row, c.FieldName))));
        }

        public void PopulateColumns()
        {
            Columns.Clear();
            var rows = GetRows();
            if (rows.Count == 0) return;
            foreach (System.ComponentModel.PropertyDescriptor pd in System.ComponentModel.TypeDescriptor.GetProperties(rows[0]))
                Columns.Add(new LookUpColumnInfo(pd.Name, pd.DisplayName));
        }

        protected override BaseEdit CreateEditorCore() => new LookUpEdit();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEdit l) { Columns.Assign(l.Columns); ShowHeader = l.ShowHeader; ShowFooter = l.ShowFooter; }
        }
    }
}
