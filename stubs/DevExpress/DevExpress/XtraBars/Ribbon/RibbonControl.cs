// Stand-in for DevExpress.XtraBars.Ribbon.RibbonControl: holds bar items and pages; shows the selected page's groups and clicks items (PerformClick) under the mouse.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonControl : Control, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        private RibbonPage selectedPage;
        private readonly List<KeyValuePair<Rectangle, object>> hitAreas = new List<KeyValuePair<Rectangle, object>>();

        public RibbonControl()
        {
            Manager = new BarManager();
            Items = new RibbonBarItems(this);
            Pages = new RibbonPageCollection(this);
            ExpandCollapseItem = new BarButtonItem { Name = "ExpandCollapseItem", Id = 0 };
            Dock = DockStyle.Top;
            Height = 140;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public BarManager Manager { get; }
        public RibbonBarItems Items { get; }
        public RibbonPageCollection Pages { get; }
        public BarButtonItem ExpandCollapseItem { get; }
        public RibbonStatusBar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public int OptionsMenuMinWidth { get; set; }
        public BarAndDockingController Controller { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; } = DefaultBoolean.Default;
        public bool ShowQatLocationSelector { get; set; } = true;
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public DefaultBoolean ShowApplicationButton { get; set; } = DefaultBoolean.Default;
        public RibbonControlStyle RibbonStyle { get; set; } = RibbonControlStyle.Default;
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; } = ShowPageHeadersMode.Default;
        public object ApplicationButtonDropDownControl { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public RibbonEmptyAreaImageOptions EmptyAreaImageOptions { get; } = new RibbonEmptyAreaImageOptions();

        private bool minimized;
        public bool Minimized { get => minimized; set { minimized = value; Height = value ? 30 : 140; Invalidate(); } }

        public RibbonPage SelectedPage
        {
            get => selectedPage ?? Pages.FirstOrDefault(p => p.Visible);
            set
            {
                if (selectedPage == value) return;
                var prev = selectedPage;
                selectedPage = value;
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        public event EventHandler SelectedPageChanged;
        public event ItemClickEventHandler ItemClick { add => Manager.ItemClick += value; remove => Manager.ItemClick -= value; }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        internal void OnItemsChanged() => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            hitAreas.Clear();
            var g = e.Graphics;
            int x = 4;
            foreach (var page in Pages.Where(p => p.Visible))
            {
                var size = TextRenderer.MeasureText(page.Text, Font);
                var r = new Rectangle(x, 2, size.Width + 16, 24);
                if (page == SelectedPage) g.FillRectangle(SystemBrushes.Window, r);
                TextRenderer.DrawText(g, page.Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                hitAreas.Add(new KeyValuePair<Rectangle, object>(r, page));
                x = r.Right;
            }
            if (Minimized || SelectedPage == null) return;
            x = 4;
            foreach (var group in SelectedPage.Groups.Where(gr => gr.Visible))
            {
                int gx = x, y = 30;
                foreach (var link in group.ItemLinks)
                {
                    var item = link.Item;
                    if (item.Visibility == BarItemVisibility.Never || item.Visibility == BarItemVisibility.OnlyInCustomizing) continue;
                    string text = item is BarEditItem be ? item.Caption + " " + be.EditValue : item.Caption;
                    var size = TextRenderer.MeasureText(text, Font);
                    var r = new Rectangle(x, y, size.Width + 12, 22);
                    TextRenderer.DrawText(g, text, Font, r, item.Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter);
                    hitAreas.Add(new KeyValuePair<Rectangle, object>(r, link));
                    y += 24;
                    if (y > Height - 44) { y = 30; x = r.Right + 4; }
                }
                x = Math.Max(x + 80, gx + TextRenderer.MeasureText(group.Text, Font).Width + 12);
                TextRenderer.DrawText(g, group.Text, Font, new Rectangle(gx, Height - 22, x - gx, 20), SystemColors.GrayText, TextFormatFlags.HorizontalCenter);
                g.DrawLine(SystemPens.ControlDark, x - 2, 30, x - 2, Height - 4);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var area in hitAreas)
            {
                if (!area.Key.Contains(e.Location)) continue;
                if (area.Value is RibbonPage page) SelectedPage = page;
                else if (area.Value is BarItemLink link) link.Item.PerformClick(link);
                return;
            }
        }
    }
}
