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
        private readonly List<int> visibleRows = new List<int>();
        private string activeFilterString = string.Empty;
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

        public string ActiveFilterString { get => activeFilterString; set { activeFilterString = value ?? string.Empty; ApplyFilter(); } }

        private bool activeFilterEnabled = true;
        public bool ActiveFilterEnabled { get => activeFilterEnabled; set { activeFilterEnabled = value; ApplyFilter(); } }

        public event EventHandler ColumnFilterChanged;
        public event RowFilterEventHandler CustomRowFilter;

        public void ClearColumnsFilter() { foreach (var c in Columns) c.SetFilterInfoCore(ColumnFilterInfo.Empty); ActiveFilterString = string.Empty; }

        /// <summary>Recomputes which rows of the bound list are shown (ActiveFilterString and the columns' FilterInfo) and keeps focus on a shown row.</summary>
        internal void ApplyFilter()
        {
            if (IsLoading) return;
            object focused = GetRow(focusedRowHandle);
            var selected = selectedRows.Where(IsValidRowHandle).Select(h => list[visibleRows[h]]).ToList();
            RebuildVisibleRows();
            selectedRows.Clear();
            foreach (var row in selected) { int h = FindRow(row); if (h >= 0) selectedRows.Add(h); }
            int newFocus = FindRow(focused);
            if (newFocus < 0) newFocus = RowCount > 0 ? 0 : GridControl.InvalidRowHandle;
            focusedRowHandle = GridControl.InvalidRowHandle;
            SetFocusedRowHandleCore(newFocus, true);
            ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        private string findFilterText = string.Empty;

        /// <summary>The find-panel text: only rows with a visible column whose display text contains it are shown.</summary>
        public string FindFilterText { get => findFilterText; set => ApplyFindFilter(value); }
        public void ApplyFindFilter(string text) { findFilterText = text ?? string.Empty; ApplyFilter(); }

        private bool FitsFindFilter(int listSourceRowIndex)
        {
            if (string.IsNullOrWhiteSpace(findFilterText)) return true;
            return Columns.Where(c => c.Visible).Any(c => DisplayTextOf(listSourceRowIndex, c).IndexOf(findFilterText.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        public event CustomColumnSortEventHandler CustomColumnSort;

        public GridColumn[] SortedColumns => Columns.Where(c => c.SortOrder != DevExpress.Data.ColumnSortOrder.None).OrderBy(c => c.SortIndex < 0 ? int.MaxValue : c.SortIndex).ToArray();

        public void ClearSorting() { foreach (var c in Columns) c.SetSortOrderCore(DevExpress.Data.ColumnSortOrder.None); ApplyFilter(); }

        /// <summary>Orders the shown rows by the sorted columns (by value, by display text, or by CustomColumnSort handlers).</summary>
        private void SortVisibleRows()
        {
            var sorted = SortedColumns;
            if (sorted.Length == 0) return;
            visibleRows.Sort((a, b) =>
            {
                foreach (var c in sorted)
                {
                    object v1 = CellValueOf(a, c, c.FieldName), v2 = CellValueOf(b, c, c.FieldName);
                    int r;
                    var e = new CustomColumnSortEventArgs(c, v1, v2, a, b, c.SortOrder) { RowObject1 = list[a], RowObject2 = list[b] };
                    if (c.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                    {
                        CustomColumnSort(this, e);
                        r = e.Handled ? e.Result : CompareValues(v1, v2);
                    }
                    else if (c.SortMode == ColumnSortMode.DisplayText) r = string.Compare(DisplayTextOf(a, c), DisplayTextOf(b, c), StringComparison.CurrentCulture);
                    else r = CompareValues(v1, v2);
                    if (r != 0) return c.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? -r : r;
                }
                return a.CompareTo(b);
            });
        }

        private static int CompareValues(object v1, object v2)
        {
            if (v1 == null || v1 is DBNull) return v2 == null || v2 is DBNull ? 0 : -1;
            if (v2 == null || v2 is DBNull) return 1;
            if (v1.GetType() == v2.GetType() && v1 is IComparable c) return c.CompareTo(v2);
            return string.Compare(Convert.ToString(v1), Convert.ToString(v2), StringComparison.CurrentCulture);
        }

        private void RebuildVisibleRows()
        {
            visibleRows.Clear();
            if (list == null) return;
            var filters = new List<FilterCriteria>();
            if (activeFilterEnabled)
            {
                var f = FilterCriteria.Parse(activeFilterString);
                if (f != null) filters.Add(f);
                foreach (var c in Columns) { var cf = c.FilterInfo?.Criteria; if (cf != null) filters.Add(cf); }
            }
            for (int i = 0; i < list.Count; i++)
            {
                int index = i;
                object FieldValue(string field)
                {
                    var col = Columns.ColumnByFieldName(field);
                    return col != null && col.FilterMode == ColumnFilterMode.DisplayText ? DisplayTextOf(index, col) : ListSourceHelper.GetValue(list[index], field);
                }
                bool fits = filters.All(f => f.Fits(FieldValue)) && FitsFindFilter(index);
                if (CustomRowFilter != null)
                {
                    var rowFilter = new RowFilterEventArgs(index, fits);
                    CustomRowFilter(this, rowFilter);
                    if (rowFilter.Handled) fits = rowFilter.Visible;
                }
                if (fits) visibleRows.Add(i);
            }
            SortVisibleRows();
        }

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
            RebuildVisibleRows();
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

        public virtual int RowCount => visibleRows.Count;
        public int DataRowCount => RowCount;

        public virtual bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;

        public int GetRowHandle(int listSourceRowIndex) { int h = visibleRows.IndexOf(listSourceRowIndex); return h >= 0 ? h : GridControl.InvalidRowHandle; }
        public int GetDataSourceRowIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? visibleRows[rowHandle] : GridControl.InvalidRowHandle;
        public int GetVisibleIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;
        public int GetVisibleRowHandle(int rowVisibleIndex) => IsValidRowHandle(rowVisibleIndex) ? rowVisibleIndex : GridControl.InvalidRowHandle;

        public override object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? list[visibleRows[rowHandle]] : null;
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

        public object GetRowCellValue(int rowHandle, string fieldName) => IsValidRowHandle(rowHandle) ? CellValueOf(visibleRows[rowHandle], Columns.ColumnByFieldName(fieldName), fieldName) : null;
        public object GetRowCellValue(int rowHandle, GridColumn column) => IsValidRowHandle(rowHandle) ? CellValueOf(visibleRows[rowHandle], column, FieldOf(column)) : null;

        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        /// <summary>A cell's value: read from the row by field name, or asked from CustomUnboundColumnData for an unbound column.</summary>
        private object CellValueOf(int listSourceRowIndex, GridColumn column, string fieldName)
        {
            var row = list[listSourceRowIndex];
            if (column != null && column.IsUnbound)
            {
                var e = new CustomColumnDataEventArgs(column, listSourceRowIndex, row, null, true);
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            return ListSourceHelper.GetValue(row, fieldName);
        }
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName) => list != null && listSourceRowIndex >= 0 && listSourceRowIndex < list.Count ? ListSourceHelper.GetValue(list[listSourceRowIndex], fieldName) : null;

        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }, value);

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            bool changed;
            if (column.IsUnbound)
            {
                CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, visibleRows[rowHandle], row, value, false));
                changed = true;
            }
            else changed = ListSourceHelper.SetValue(row, column.FieldName, value);
            if (changed)
            {
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
                RefreshRow(rowHandle);
            }
        }

        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, fieldName, value);
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);

        public virtual string GetRowCellDisplayText(int rowHandle, GridColumn column) => IsValidRowHandle(rowHandle) ? DisplayTextOf(visibleRows[rowHandle], column) : string.Empty;

        /// <summary>The text a cell shows: the value formatted by the column's DisplayFormat, then changed by CustomColumnDisplayText handlers.</summary>
        private string DisplayTextOf(int listSourceRowIndex, GridColumn column)
        {
            var value = CellValueOf(listSourceRowIndex, column, column?.FieldName);
            string text = value == null || value is DBNull ? string.Empty
                : column?.DisplayFormat != null ? column.DisplayFormat.GetDisplayText(value) : Convert.ToString(value);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(column, value, text, listSourceRowIndex);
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
            list.RemoveAt(visibleRows[rowHandle]);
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
