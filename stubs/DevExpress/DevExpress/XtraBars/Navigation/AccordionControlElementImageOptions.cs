// Stand-in for DevExpress.XtraBars.Navigation.AccordionControlElementImageOptions: an element's image.
using System.Drawing;

namespace DevExpress.XtraBars.Navigation
{
    public class AccordionControlElementImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }
}
