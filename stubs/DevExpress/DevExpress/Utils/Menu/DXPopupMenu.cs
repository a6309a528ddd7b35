// Stand-in for DevExpress.Utils.Menu.DXPopupMenu: a context menu of DXMenuItems, shown as a WinForms ContextMenuStrip.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXPopupMenu : DXMenuItem
    {
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        /// <summary>Shows the visible items at a point of a control; picking one raises its Click.</summary>
        public void ShowPopup(Control control, Point location)
        {
            var strip = new ContextMenuStrip();
            foreach (var item in Items)
            {
                if (!item.Visible) continue;
                if (item.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                var menuItem = item;
                var entry = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled };
                entry.Click += (s, e) => menuItem.GenerateClickEvent();
                strip.Items.Add(entry);
            }
            if (strip.Items.Count > 0) strip.Show(control, location);
        }
    }
}
