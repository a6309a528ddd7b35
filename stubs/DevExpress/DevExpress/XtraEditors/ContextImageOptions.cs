// Stand-in for DevExpress.XtraEditors.ContextImageOptions: the image shown inside a text editor beside its text.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class ContextImageOptions : ImageOptions
    {
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public ContextImageAlignment Alignment { get; set; }
    }
}
