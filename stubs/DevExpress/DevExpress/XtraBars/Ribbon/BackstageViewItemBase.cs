// Stand-in for DevExpress.XtraBars.Ribbon.BackstageViewItemBase: an item of a BackstageViewControl.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public abstract class BackstageViewItemBase : Component
    {
        public string Name { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public BackstageViewControl Control { get; internal set; }
    }
}
