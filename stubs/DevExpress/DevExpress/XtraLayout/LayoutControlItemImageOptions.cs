// Stand-in for DevExpress.XtraLayout.LayoutControlItemImageOptions: the caption image of a layout item.
using System.Drawing;

namespace DevExpress.XtraLayout
{
    public class LayoutControlItemImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }
}
