// Stand-in for DevExpress.XtraBars.Ribbon.BackstageViewControl: the application menu page of a ribbon; shows the selected tab's content control.
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewControl : Control, ISupportInitialize
    {
        private BackstageViewTabItem selectedTab;

        public BackstageViewControl() { Items = new BackstageViewItemCollection(this); }

        public BackstageViewItemCollection Items { get; }
        public RibbonControl Ribbon { get; set; }
        public RibbonControl OwnerControl { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public BackstageViewTabItem SelectedTab
        {
            get => selectedTab;
            set { selectedTab = value; OnItemsChanged(); }
        }

        public int SelectedTabIndex
        {
            get => selectedTab == null ? -1 : Items.OfType<BackstageViewTabItem>().ToList().IndexOf(selectedTab);
            set { var tabs = Items.OfType<BackstageViewTabItem>().ToList(); SelectedTab = value >= 0 && value < tabs.Count ? tabs[value] : null; }
        }

        internal void OnItemsChanged()
        {
            foreach (var tab in Items.OfType<BackstageViewTabItem>())
            {
                var content = tab.ContentControl;
                if (content == null) continue;
                if (!Controls.Contains(content)) Controls.Add(content);
                content.Dock = DockStyle.Fill;
                content.Visible = tab == selectedTab;
            }
        }

        public void BeginInit() { }
        public void EndInit() { if (selectedTab == null) selectedTab = Items.OfType<BackstageViewTabItem>().FirstOrDefault(); OnItemsChanged(); }
    }
}
