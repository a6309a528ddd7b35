// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsDetail: master-detail settings of a GridView.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
    }
}
