// Stand-in for DevExpress.XtraTab.TabPageEventArgs: the page (and its index) an XtraTabControl event is about.
using System;

namespace DevExpress.XtraTab
{
    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(XtraTabPage page, int pageIndex) { Page = page; PageIndex = pageIndex; }
        public XtraTabPage Page { get; }
        public int PageIndex { get; }
    }
}
