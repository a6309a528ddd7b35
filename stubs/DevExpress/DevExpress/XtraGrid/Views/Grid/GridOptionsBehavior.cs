// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsBehavior: behavior settings of a GridView.
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public bool AllowDetailTabs { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
        public DefaultBoolean AlignGroupSummaryInGroupRow { get; set; } = DefaultBoolean.Default;
    }
}
