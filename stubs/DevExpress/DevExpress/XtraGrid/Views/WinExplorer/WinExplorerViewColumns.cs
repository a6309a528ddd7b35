// Stand-in for DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewColumns: which columns give an item its text, images, check box and group.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public class WinExplorerViewColumns
    {
        public GridColumn TextColumn { get; set; }
        public GridColumn DescriptionColumn { get; set; }
        public GridColumn CheckBoxColumn { get; set; }
        public GridColumn GroupColumn { get; set; }
        public GridColumn SmallImageColumn { get; set; }
        public GridColumn MediumImageColumn { get; set; }
        public GridColumn LargeImageColumn { get; set; }
        public GridColumn ExtraLargeImageColumn { get; set; }
        public GridColumn EnabledColumn { get; set; }
    }
}
