// Stand-in for DevExpress.XtraEditors.Controls.EditorButtonImageOptions (image of an editor button).
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonImageOptions : ImageOptions
    {
        public DevExpress.XtraEditors.ImageLocation Location { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
    }
}
