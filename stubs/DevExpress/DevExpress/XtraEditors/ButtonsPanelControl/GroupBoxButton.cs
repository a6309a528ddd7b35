// Stand-in for DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton: a button in a group box/layout group header.
using System.Drawing;

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    public class GroupBoxButton : DevExpress.XtraEditors.ButtonPanel.BaseButton
    {
        public GroupBoxButton() { }
        public GroupBoxButton(string caption) : base(caption) { }
        public GroupBoxButton(string caption, Image image) : base(caption) { Image = image; }
        public GroupBoxButton(string caption, Image image, int imageIndex, string toolTip, object tag) : base(caption)
        {
            Image = image; ImageOptions.ImageIndex = imageIndex; ToolTip = toolTip ?? string.Empty; Tag = tag;
        }
    }
}
