// Stand-in for DevExpress.Utils.HyperlinkClickEventArgs (a clicked link in HTML text).
using System;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }
}
