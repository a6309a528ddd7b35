// Stand-in for DevExpress.XtraTab.XtraTabControl: tab pages of which only the selected one is shown; selecting another raises SelectedPageChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : Control, ISupportInitialize
    {
        private const int HeaderHeight = 24;
        private XtraTabPage selectedPage;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public XtraTabPageCollection TabPages { get; }

        public XtraTabPage SelectedTabPage
        {
            get => selectedPage;
            set
            {
                if (value == selectedPage || (value != null && !TabPages.Contains(value))) return;
                var prev = selectedPage;
                var changing = new TabPageChangingEventArgs(prev, value);
                SelectedPageChanging?.Invoke(this, changing);
                if (changing.Cancel) return;
                selectedPage = value;
                ArrangePages();
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, value));
                if (value != null) Selected?.Invoke(this, new TabPageEventArgs(value, TabPages.IndexOf(value)));
            }
        }

        public int SelectedTabPageIndex
        {
            get => selectedPage == null ? -1 : TabPages.IndexOf(selectedPage);
            set => SelectedTabPage = value >= 0 && value < TabPages.Count ? TabPages[value] : null;
        }

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event TabPageEventHandler Selected;

        public void BeginInit() { }
        public void EndInit() => ArrangePages();

        internal void OnPageAdded(XtraTabPage page)
        {
            if (!Controls.Contains(page)) Controls.Add(page);
            if (selectedPage == null) selectedPage = page;
            ArrangePages();
        }

        internal void OnPageRemoved(XtraTabPage page)
        {
            Controls.Remove(page);
            if (selectedPage == page) SelectedTabPage = TabPages.FirstOrDefault();
            ArrangePages();
        }

        public override Rectangle DisplayRectangle => new Rectangle(1, HeaderHeight, Math.Max(0, Width - 2), Math.Max(0, Height - HeaderHeight - 1));

        private void ArrangePages()
        {
            foreach (var p in TabPages)
            {
                p.Bounds = DisplayRectangle;
                p.Visible = p == selectedPage;
            }
            Invalidate();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); ArrangePages(); }

        private Rectangle HeaderBounds(int index)
        {
            int x = 0;
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (!TabPages[i].PageVisible) { if (i == index) return Rectangle.Empty; continue; }
                int w = TextRenderer.MeasureText(TabPages[i].Text, Font).Width + 16;
                if (i == index) return new Rectangle(x, 0, w, HeaderHeight);
                x += w;
            }
            return Rectangle.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < TabPages.Count; i++)
            {
                var r = HeaderBounds(i);
                if (r.IsEmpty) continue;
                if (TabPages[i] == selectedPage) e.Graphics.FillRectangle(SystemBrushes.Window, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                TextRenderer.DrawText(e.Graphics, TabPages[i].Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, HeaderHeight - 1, Width - 1, Height - HeaderHeight);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            for (int i = 0; i < TabPages.Count; i++)
                if (HeaderBounds(i).Contains(e.Location) && TabPages[i].PageEnabled) { SelectedTabPageIndex = i; return; }
        }
    }
}
