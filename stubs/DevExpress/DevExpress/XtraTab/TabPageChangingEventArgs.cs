// Stand-in for DevExpress.XtraTab.TabPageChangingEventArgs: the tab page about to be selected.
namespace DevExpress.XtraTab
{
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
}
