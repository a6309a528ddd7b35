// Stand-in for DevExpress.XtraGrid.Columns.GridColumn: a column bound to a field of the view's rows.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        private string caption;
        private int visibleIndex = -1;
        private bool visible;

        public GridColumn() { }

        public string Name { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public string Caption { get => string.IsNullOrEmpty(caption) ? FieldName : caption; set => caption = value; }
        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }

        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                if (value && visibleIndex < 0) visibleIndex = View?.Columns.VisibleCount() ?? 0;
                if (!value) visibleIndex = -1;
                View?.LayoutChanged();
            }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value; visible = value >= 0; View?.LayoutChanged(); }
        }

        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public bool FixedWidth { get; set; }
        public FixedStyle Fixed { get; set; } = FixedStyle.None;
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;

        public ColumnView View { get; internal set; }

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; } = DevExpress.Data.UnboundColumnType.Bound;
        public Type UnboundDataType { get; set; }
        public string UnboundExpression { get; set; }
        internal bool IsUnbound => UnboundType != DevExpress.Data.UnboundColumnType.Bound || UnboundDataType != null;

        private ColumnFilterInfo filterInfo = ColumnFilterInfo.Empty;
        private ColumnFilterMode filterMode = ColumnFilterMode.Value;

        /// <summary>The column's filter; setting it re-filters the view's rows.</summary>
        public ColumnFilterInfo FilterInfo { get => filterInfo; set { SetFilterInfoCore(value); View?.ApplyFilter(); } }
        internal void SetFilterInfoCore(ColumnFilterInfo value) => filterInfo = value ?? ColumnFilterInfo.Empty;
        private DevExpress.Data.ColumnSortOrder sortOrder = DevExpress.Data.ColumnSortOrder.None;
        private ColumnSortMode sortMode = ColumnSortMode.Default;
        private int sortIndex = -1;

        /// <summary>Sorting the view's rows by this column; setting it re-sorts the view.</summary>
        public DevExpress.Data.ColumnSortOrder SortOrder
        {
            get => sortOrder;
            set { SetSortOrderCore(value); View?.ApplyFilter(); }
        }
        internal void SetSortOrderCore(DevExpress.Data.ColumnSortOrder value)
        {
            sortOrder = value;
            if (value == DevExpress.Data.ColumnSortOrder.None) sortIndex = -1;
            else if (sortIndex < 0) sortIndex = View?.SortedColumns.Length ?? 0;
        }
        public int SortIndex { get => sortIndex; set { sortIndex = value; if (value < 0) sortOrder = DevExpress.Data.ColumnSortOrder.None; else if (sortOrder == DevExpress.Data.ColumnSortOrder.None) sortOrder = DevExpress.Data.ColumnSortOrder.Ascending; View?.ApplyFilter(); } }
        public ColumnSortMode SortMode { get => sortMode; set { sortMode = value; if (sortOrder != DevExpress.Data.ColumnSortOrder.None) View?.ApplyFilter(); } }

        public ColumnFilterMode FilterMode { get => filterMode; set { filterMode = value; if (!filterInfo.IsEmpty) View?.ApplyFilter(); } }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public override string ToString() => Caption;
    }
}
