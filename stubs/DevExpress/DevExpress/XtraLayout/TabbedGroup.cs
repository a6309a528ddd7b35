// Stand-in for DevExpress.XtraLayout.TabbedGroup: a layout item that shows one of its groups as tab pages.
using System;
using System.Drawing;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public abstract class TabbedGroup : BaseLayoutItem
    {
        private int selectedTabPageIndex;

        protected TabbedGroup() { TabPages = new TabbedGroupPageCollection(this); Padding = new Padding(0); }

        public TabbedGroupPageCollection TabPages { get; }

        public int SelectedTabPageIndex
        {
            get => selectedTabPageIndex;
            set
            {
                if (value < 0 || value >= TabPages.Count || value == selectedTabPageIndex) { selectedTabPageIndex = Math.Max(0, value); return; }
                var prev = SelectedTabPage;
                selectedTabPageIndex = value;
                SelectedPageChanged?.Invoke(this, new LayoutTabPageChangedEventArgs(prev, SelectedTabPage));
                Changed();
            }
        }

        public LayoutGroup SelectedTabPage
        {
            get => selectedTabPageIndex >= 0 && selectedTabPageIndex < TabPages.Count ? TabPages[selectedTabPageIndex] : null;
            set { int i = TabPages.IndexOf(value); if (i >= 0) SelectedTabPageIndex = i; }
        }

        public event LayoutTabPageChangedEventHandler SelectedPageChanged;

        public LayoutControlGroup AddTabPage(string text = "")
        {
            var p = new LayoutControlGroup { Text = text };
            TabPages.Add(p);
            return p;
        }

        internal Point PageOrigin
        {
            get { var b = ScreenBounds; return new Point(b.X + 2, b.Y + 24); }
        }
    }
}
