// Stand-in for DevExpress.XtraTreeList.Columns.TreeListColumn: a column of a TreeList, bound to a field of its data rows.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        private string caption;
        private bool visible;
        private int visibleIndex = -1;

        public string Name { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public string Caption { get => string.IsNullOrEmpty(caption) ? FieldName : caption; set => caption = value; }
        public int Width { get; set; } = 100;
        public int MinWidth { get; set; } = 20;
        public object Tag { get; set; }
        public SortOrder SortOrder { get; set; } = SortOrder.None;
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; } = DevExpress.XtraGrid.ColumnSortMode.Default;
        public FixedStyle Fixed { get; set; } = FixedStyle.None;
        /// <summary>Set on an unbound column: its cells come from the tree's CustomUnboundColumnData handlers.</summary>
        public System.Type UnboundDataType { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public TreeList TreeList { get; internal set; }
        public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;

        public bool Visible
        {
            get => visible;
            set { visible = value; if (value && visibleIndex < 0) visibleIndex = 0; if (!value) visibleIndex = -1; TreeList?.Invalidate(); }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value; visible = value >= 0; TreeList?.Invalidate(); }
        }

        public override string ToString() => Caption;
    }
}
