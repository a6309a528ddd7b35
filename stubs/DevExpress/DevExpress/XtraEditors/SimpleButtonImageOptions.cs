// Stand-in for DevExpress.XtraEditors.SimpleButtonImageOptions.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class SimpleButtonImageOptions : ImageOptions
    {
        private ImageAlignToText imageToTextAlignment;
        private ContentAlignment location = ContentAlignment.MiddleCenter;
        private int imageToTextIndent = -1;

        public ImageAlignToText ImageToTextAlignment { get => imageToTextAlignment; set { imageToTextAlignment = value; OnChanged(); } }
        public ContentAlignment Location { get => location; set { location = value; OnChanged(); } }
        public int ImageToTextIndent { get => imageToTextIndent; set { imageToTextIndent = value; OnChanged(); } }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
    }
}
