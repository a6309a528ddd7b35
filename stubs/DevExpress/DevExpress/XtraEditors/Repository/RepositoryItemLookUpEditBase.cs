// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase: the data source rows of a lookup and their
// value/display fields; turns a value into its row and display text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object dataSource;
        private string displayMember = string.Empty, valueMember = string.Empty;

        public override string EditorTypeName => "LookUpEditBase";

        public object DataSource { get => dataSource; set { UnhookList(); dataSource = value; HookList(); OnPropertiesChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public string KeyMember { get; set; } = string.Empty;
        public int DropDownRows { get; set; } = 7;
        public bool ThrowExceptionOnInvalidLookUpEditValueType { get; set; }

        public event ProcessNewValueEventHandler ProcessNewValue;

        /// <summary>The rows of the data source (IListSource resolved, enumerables listed).</summary>
        public virtual IList GetRows()
        {
            object ds = dataSource;
            if (ds is IListSource ls) ds = ls.GetList();
            if (ds is IList list) return list;
            if (ds is IEnumerable en) { var l = new ArrayList(); foreach (var o in en) l.Add(o); return l; }
            return new ArrayList();
        }

        /// <summary>A field of a row (the row itself when the field name is empty).</summary>
        public static object GetFieldValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return row;
            if (row is IDictionary d && d.Contains(fieldName)) return d[fieldName];
            var pd = TypeDescriptor.GetProperties(row).Find(fieldName, true);
            return pd?.GetValue(row);
        }

        public object GetKeyValue(object row) => GetFieldValue(row, valueMember);
        public object GetDisplayValue(object row) => GetFieldValue(row, displayMember);

        public int GetIndexByKeyValue(object keyValue)
        {
            if (keyValue == null || keyValue is DBNull) return -1;
            var rows = GetRows();
            for (int i = 0; i < rows.Count; i++) if (KeyEquals(GetKeyValue(rows[i]), keyValue)) return i;
            return -1;
        }

        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            int i = GetIndexByKeyValue(keyValue);
            return i >= 0 ? GetRows()[i] : null;
        }

        public object GetDataSourceRowByDisplayValue(object displayValue)
        {
            foreach (var row in GetRows()) if (KeyEquals(GetDisplayValue(row), displayValue)) return row;
            return null;
        }

        public object GetDisplayValueByKeyValue(object keyValue)
        {
            int i = GetIndexByKeyValue(keyValue);
            return i >= 0 ? GetDisplayValue(GetRows()[i]) : null;
        }

        public object GetKeyValueByDisplayValue(object displayValue)
        {
            var row = GetDataSourceRowByDisplayValue(displayValue);
            return row != null ? GetKeyValue(row) : null;
        }

        public object GetDataSourceValue(string fieldName, int rowIndex)
        {
            var rows = GetRows();
            return rowIndex >= 0 && rowIndex < rows.Count ? GetFieldValue(rows[rowIndex], fieldName) : null;
        }

        public object GetDataSourceValue(object keyValue, string fieldName) => GetFieldValue(GetDataSourceRowByKeyValue(keyValue), fieldName);

        public int GetDataSourceRowIndex(string fieldName, object value)
        {
            var rows = GetRows();
            for (int i = 0; i < rows.Count; i++) if (KeyEquals(GetFieldValue(rows[i], fieldName), value)) return i;
            return -1;
        }

        internal static bool KeyEquals(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            return a.ToString() == b.ToString() && (a is string || b is string || a.GetType().IsEnum || b.GetType().IsEnum);
        }

        protected override string GetDisplayTextCore(object editValue)
        {
            int i = GetIndexByKeyValue(editValue);
            if (i < 0) return string.Empty;
            var d = GetDisplayValue(GetRows()[i]);
            return d == null ? string.Empty : DisplayFormat.GetDisplayText(d);
        }

        protected internal bool RaiseProcessNewValue(ProcessNewValueEventArgs e)
        {
            ProcessNewValue?.Invoke(OwnerEdit ?? (object)this, e);
            return e.Handled;
        }

        public void ForceInitialize() { }

        private IBindingList hookedList;
        private void HookList()
        {
            object ds = dataSource is IListSource ls ? ls.GetList() : dataSource;
            hookedList = ds as IBindingList;
            if (hookedList != null) hookedList.ListChanged += OnListChanged;
        }
        private void UnhookList() { if (hookedList != null) hookedList.ListChanged -= OnListChanged; hookedList = null; }
        private void OnListChanged(object sender, ListChangedEventArgs e) => OnPropertiesChanged();

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemLookUpEditBase l)
            {
                displayMember = l.displayMember; valueMember = l.valueMember; KeyMember = l.KeyMember; DropDownRows = l.DropDownRows;
                DataSource = l.DataSource; ProcessNewValue += l.ProcessNewValue;
            }
        }
    }
}
