// Stand-in for DevExpress.XtraBars.BarStaticItem: a text-only item, e.g. in a status bar.
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Near;
        public bool AutoSize { get; set; } = true;
        public int Width { get; set; }
    }
}
