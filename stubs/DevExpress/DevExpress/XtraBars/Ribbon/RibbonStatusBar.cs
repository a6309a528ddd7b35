// Stand-in for DevExpress.XtraBars.Ribbon.RibbonStatusBar: a status bar of item links shown at a form's bottom.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonStatusBar : Control
    {
        public RibbonStatusBar()
        {
            ItemLinks = new BarItemLinkCollection();
            Dock = DockStyle.Bottom;
            Height = 24;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public BarItemLinkCollection ItemLinks { get; }
        public RibbonControl Ribbon { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 4;
            foreach (var link in ItemLinks.Where(l => l.Item.Visibility != BarItemVisibility.Never))
            {
                var size = TextRenderer.MeasureText(link.Item.Caption, Font);
                TextRenderer.DrawText(e.Graphics, link.Item.Caption, Font, new Rectangle(x, 0, size.Width + 8, Height), ForeColor, TextFormatFlags.VerticalCenter);
                x += size.Width + 12;
            }
        }
    }
}
