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
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;

        public ColumnView View { get; internal set; }

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public override string ToString() => Caption;
    }
}
