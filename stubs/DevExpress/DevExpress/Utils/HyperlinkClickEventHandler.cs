// Stand-in for DevExpress.Utils.HyperlinkClickEventHandler.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
}
