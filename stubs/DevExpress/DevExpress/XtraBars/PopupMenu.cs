// Stand-in for DevExpress.XtraBars.PopupMenu: a context menu of bar item links, shown as a WinForms context menu whose entries click the items.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component
    {
        public PopupMenu() { ItemLinks = new BarItemLinkCollection(); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }

        public BarItemLinkCollection ItemLinks { get; }
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public string Name { get; set; } = string.Empty;

        public void AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);

        public void ShowPopup(Point screenPoint)
        {
            var menu = new ContextMenuStrip();
            foreach (var link in ItemLinks)
            {
                var item = link.Item;
                if (item.Visibility == BarItemVisibility.Never) continue;
                if (link.BeginGroup && menu.Items.Count > 0) menu.Items.Add(new ToolStripSeparator());
                var entry = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled };
                entry.Click += (s, e) => item.PerformClick(link);
                menu.Items.Add(entry);
            }
            menu.Closed += (s, e) => menu.BeginInvoke(new System.Action(menu.Dispose));
            menu.Show(screenPoint);
        }
    }
}
