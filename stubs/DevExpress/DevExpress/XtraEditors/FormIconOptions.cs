// Stand-in for DevExpress.XtraEditors.FormIconOptions: the icon of an XtraForm (Icon, raster Image or SVG image).
using System;
using System.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private Icon icon;
        private Image image;
        private SvgImage svgImage;

        public event EventHandler Changed;

        public Icon Icon { get => icon; set { icon = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Image Image { get => image; set { image = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public SvgImage SvgImage { get => svgImage; set { svgImage = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Size SvgImageSize { get; set; }
        public bool ShowIcon { get; set; } = true;
        public bool AllowGlyphSkinning { get; set; }
    }
}
