// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnView: a view with columns over the rows of the grid's DataSource.
// Row handles are the indexes of the bound list (no sorting/grouping); focus and selection changes raise the real events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class ColumnView : BaseView
    {
        private IList list;
        private int focusedRowHandle = GridControl.InvalidRowHandle;
        private readonly List<int> selectedRows = new List<int>();
        private GridColumn focusedColumn;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        protected ColumnView(GridControl grid) : this() { GridControl = grid; }

        public GridColumnCollection Columns { get; }

        public ColumnViewOptionsBehavior OptionsBehavior => OptionsBehaviorCore;
        public ColumnViewOptionsSelection OptionsSelection => OptionsSelectionCore;
        public ColumnViewOptionsView OptionsView => OptionsViewCore;
        internal virtual ColumnViewOptionsBehavior OptionsBehaviorCore { get; } = new ColumnViewOptionsBehavior();
        internal virtual ColumnViewOptionsSelection OptionsSelectionCore { get; } = new ColumnViewOptionsSelection();
        internal virtual ColumnViewOptionsView OptionsViewCore { get; } = new ColumnViewOptionsView();

        public string ActiveFilterString { get; set; } = string.Empty;
        public bool ActiveFilterEnabled { get; set; } = true;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event EventHandler DataSourceChanged;

        internal IList List => list;

        internal override void OnDataSourceChanged()
        {
            if (IsLoading) return;
            list = ListSourceHelper.GetList(DataSource, GridControl?.DataMember);
            if (Columns.Count == 0 && list != null) PopulateColumns();
            selectedRows.RemoveAll(h => !IsValidRowHandle(h));
            int newFocus = RowCount == 0 ? GridControl.InvalidRowHandle
                : (IsValidRowHandle(focusedRowHandle) ? focusedRowHandle : (focusedRowHandle >= RowCount ? RowCount - 1 : 0));
            SetFocusedRowHandleCore(newFocus, true);
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        public virtual void PopulateColumns()
        {
            Columns.Clear();
            int i = 0;
            foreach (PropertyDescriptor pd in ListSourceHelper.GetItemProperties(list))
            {
                if (!pd.IsBrowsable) continue;
                var col = Columns.AddField(pd.Name);
                col.Caption = pd.DisplayName;
                col.VisibleIndex = i++;
            }
        }

        public virtual int RowCount => list?.Count ?? 0;
        public int DataRowCount => RowCount;

        public virtual bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;

        public int GetRowHandle(int listSourceRowIndex) => IsValidRowHandle(listSourceRowIndex) ? listSourceRowIndex : GridControl.InvalidRowHandle;
        public int GetDataSourceRowIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : GridControl.InvalidRowHandle;
        public int GetVisibleIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;
        public int GetVisibleRowHandle(int rowVisibleIndex) => GetRowHandle(rowVisibleIndex);

        public virtual object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? list[rowHandle] : null;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public System.Data.DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as System.Data.DataRowView)?.Row;
        public System.Data.DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);

        public int FindRow(object row) => list == null ? GridControl.InvalidRowHandle : GetRowHandle(list.IndexOf(row));

        public virtual int FocusedRowHandle
        {
            get => focusedRowHandle;
            set
            {
                if (value != GridControl.InvalidRowHandle && !IsValidRowHandle(value))
                    value = RowCount == 0 ? GridControl.InvalidRowHandle : Math.Max(0, Math.Min(RowCount - 1, value));
                SetFocusedRowHandleCore(value, false);
            }
        }

        private void SetFocusedRowHandleCore(int value, bool dataChanged)
        {
            int prev = focusedRowHandle;
            if (prev == value && !dataChanged) return;
            focusedRowHandle = value;
            if (!OptionsSelection.MultiSelect)
            {
                bool had = selectedRows.Count == 1 && selectedRows[0] == value;
                selectedRows.Clear();
                if (IsValidRowHandle(value)) selectedRows.Add(value);
                if (!had && prev != value) RaiseSelectionChanged(CollectionChangeAction.Refresh, value);
            }
            if (prev != value)
            {
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, value));
                FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(value, GetRow(value)));
                Invalidate();
            }
        }

        public GridColumn FocusedColumn
        {
            get => focusedColumn;
            set
            {
                if (focusedColumn == value) return;
                var prev = focusedColumn;
                focusedColumn = value;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(prev, value));
            }
        }

        public bool IsFirstRow => FocusedRowHandle == 0;
        public bool IsLastRow => FocusedRowHandle == RowCount - 1;
        public void MoveFirst() => FocusedRowHandle = 0;
        public void MoveLast() => FocusedRowHandle = RowCount - 1;
        public void MoveNext() { if (FocusedRowHandle < RowCount - 1) FocusedRowHandle = FocusedRowHandle + 1; }
        public void MovePrev() { if (FocusedRowHandle > 0) FocusedRowHandle = FocusedRowHandle - 1; }
        public void MoveBy(int delta) => FocusedRowHandle = FocusedRowHandle + delta;

        // selection
        public int SelectedRowsCount => GetSelectedRows().Length;

        public virtual int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect) return IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
            return selectedRows.Where(IsValidRowHandle).OrderBy(h => h).ToArray();
        }

        public bool IsRowSelected(int rowHandle) => GetSelectedRows().Contains(rowHandle);

        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            if (!OptionsSelection.MultiSelect) { FocusedRowHandle = rowHandle; return; }
            if (selectedRows.Contains(rowHandle)) return;
            selectedRows.Add(rowHandle);
            RaiseSelectionChanged(CollectionChangeAction.Add, rowHandle);
        }

        public void UnselectRow(int rowHandle)
        {
            if (!OptionsSelection.MultiSelect || !selectedRows.Remove(rowHandle)) return;
            RaiseSelectionChanged(CollectionChangeAction.Remove, rowHandle);
        }

        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            for (int h = Math.Min(startRowHandle, endRowHandle); h <= Math.Max(startRowHandle, endRowHandle); h++) SelectRow(h);
        }

        public virtual void SelectAll()
        {
            if (!OptionsSelection.MultiSelect) return;
            selectedRows.Clear();
            for (int i = 0; i < RowCount; i++) selectedRows.Add(i);
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public virtual void ClearSelection()
        {
            if (selectedRows.Count == 0) return;
            selectedRows.Clear();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        private void RaiseSelectionChanged(CollectionChangeAction action, int rowHandle)
        {
            SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(action, rowHandle));
            Invalidate();
        }

        // cell values
        private string FieldOf(GridColumn column) => column?.FieldName;

        public object GetRowCellValue(int rowHandle, string fieldName) => ListSourceHelper.GetValue(GetRow(rowHandle), fieldName);
        public object GetRowCellValue(int rowHandle, GridColumn column) => GetRowCellValue(rowHandle, FieldOf(column));
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName) => GetRowCellValue(GetRowHandle(listSourceRowIndex), fieldName);

        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }, value);

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            if (ListSourceHelper.SetValue(row, column.FieldName, value))
            {
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
                RefreshRow(rowHandle);
            }
        }

        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, fieldName, value);
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);

        public virtual string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var value = GetRowCellValue(rowHandle, column);
            string text = value == null || value is DBNull ? string.Empty : Convert.ToString(value);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(column, value, text, GetDataSourceRowIndex(rowHandle));
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName });

        // editing
        public virtual void DeleteRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || list == null || list.IsReadOnly || list.IsFixedSize) return;
            list.RemoveAt(rowHandle);
            if (!(list is IBindingList)) OnDataSourceChanged();
        }

        public void DeleteSelectedRows()
        {
            foreach (var h in GetSelectedRows().OrderByDescending(h => h)) DeleteRow(h);
        }

        public virtual void AddNewRow()
        {
            if (list is IBindingList bl && bl.AllowNew) { bl.AddNew(); FocusedRowHandle = RowCount - 1; }
        }

        public virtual void CloseEditor() { }
        public virtual bool PostEditor() => true;
        public virtual bool UpdateCurrentRow() => true;
        public virtual void ShowEditor() { }
        public virtual void HideEditor() { }

        public virtual void RefreshRow(int rowHandle) => Invalidate();
        public override void RefreshData() => OnDataSourceChanged();
    }
}
