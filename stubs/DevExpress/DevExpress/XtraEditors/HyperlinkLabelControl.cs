// Stand-in for DevExpress.XtraEditors.HyperlinkLabelControl: a label drawn as a link; a click raises HyperlinkClick.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl()
        {
            Cursor = Cursors.Hand;
            ForeColor = SystemColors.HotTrack;
        }

        public AppearanceObject LinkAppearance { get; } = new AppearanceObject();

        protected override void OnClick(EventArgs e)
        {
            if (AllowHtmlString) { base.OnClick(e); return; }
            OnHyperlinkClick(new HyperlinkClickEventArgs { Link = Text, Text = Text, MouseArgs = e as MouseEventArgs });
            base.OnClick(e);
        }
    }
}
