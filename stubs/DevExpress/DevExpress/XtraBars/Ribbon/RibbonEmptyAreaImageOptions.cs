// Stand-in for DevExpress.XtraBars.Ribbon.RibbonEmptyAreaImageOptions: the image shown in a ribbon's empty area.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonEmptyAreaImageOptions
    {
        public Image Image { get; set; }
        public Padding ImagePadding { get; set; }
    }
}
