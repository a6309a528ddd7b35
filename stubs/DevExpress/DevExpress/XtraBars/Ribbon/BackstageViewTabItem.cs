// Stand-in for DevExpress.XtraBars.Ribbon.BackstageViewTabItem: a tab of a backstage view that shows its ContentControl when selected.
namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewTabItem : BackstageViewItemBase
    {
        private BackstageViewClientControl contentControl;

        public BackstageViewClientControl ContentControl
        {
            get => contentControl;
            set { contentControl = value; Control?.OnItemsChanged(); }
        }

        public bool Selected
        {
            get => Control != null && Control.SelectedTab == this;
            set { if (value && Control != null) Control.SelectedTab = this; }
        }
    }
}
