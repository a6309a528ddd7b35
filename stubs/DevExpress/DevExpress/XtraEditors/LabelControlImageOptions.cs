// Stand-in for DevExpress.XtraEditors.LabelControlImageOptions: the image of a LabelControl and where it sits.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class LabelControlImageOptions : ImageOptions
    {
        private ContentAlignment alignment = ContentAlignment.MiddleCenter;

        public ContentAlignment Alignment { get => alignment; set { alignment = value; OnChanged(); } }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
    }
}
