// Stand-in for DevExpress.XtraLayout.LayoutControl: a control that places its hosted controls by the items of its Root group and draws their captions.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControl : ContainerControl, ISupportInitialize, DevExpress.XtraEditors.IStyleController
    {
        private LayoutControlGroup root;
        private int lockCount;

        public LayoutControl()
        {
            Root = new LayoutControlGroup { Name = "Root", TextVisible = false, GroupBordersVisible = false };
            LookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this);
            Appearance.Changed += (s, e) => PropertiesChanged?.Invoke(this, EventArgs.Empty);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public LayoutControlGroup Root
        {
            get => root;
            set
            {
                if (root != null) root.ownerControl = null;
                root = value ?? new LayoutControlGroup();
                root.ownerControl = this;
                UpdateLayout();
            }
        }

        /// <summary>Every item of the layout, groups and nested items included.</summary>
        public BaseItemCollection Items
        {
            get
            {
                var c = new BaseItemCollection();
                if (root != null) { c.Add(root); foreach (var i in root.AllItems()) c.Add(i); }
                return c;
            }
        }

        public bool AllowCustomization { get; set; } = true;
        public DevExpress.XtraEditors.IStyleController StyleController { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
        public event EventHandler PropertiesChanged;
        public LayoutControlOptionsView OptionsView { get; } = new LayoutControlOptionsView();
        public LayoutControlOptionsCustomizationForm OptionsCustomizationForm { get; } = new LayoutControlOptionsCustomizationForm();
        public LayoutControlOptionsPrint OptionsPrint { get; } = new LayoutControlOptionsPrint();
        public LayoutControlOptionsFocus OptionsFocus { get; } = new LayoutControlOptionsFocus();

        public bool IsUpdateLocked => lockCount > 0;

        public void BeginInit() => lockCount++;
        public void EndInit() { if (lockCount > 0) lockCount--; UpdateLayout(); }
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() => EndInit();

        public BaseLayoutItem GetItemByControl(Control control) =>
            Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);

        /// <summary>Places every hosted control by its item and repaints the captions.</summary>
        /// <summary>Adds a layout item holding the control (with the text as its label) to the root group.</summary>
        public LayoutControlItem AddItem(string text, Control control)
        {
            var item = new LayoutControlItem { Control = control, Text = text ?? string.Empty };
            Root.AddItem(item);
            return item;
        }

        public void UpdateLayout()
        {
            if (IsUpdateLocked || root == null) return;
            foreach (var item in Items.OfType<LayoutControlItem>()) item.ArrangeControl();
            Invalidate();
        }

        public void LayoutChanged() => UpdateLayout();

        public new void Refresh() { UpdateLayout(); base.Refresh(); }

        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); UpdateLayout(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (root == null) return;
            foreach (var item in Items)
            {
                if (item.IsHidden) continue;
                var b = item.ScreenBounds;
                if (item is LayoutGroup g && g.GroupBordersVisible && g != root && g.tabOwner == null)
                {
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, b.X, b.Y, b.Width - 1, b.Height - 1);
                    if (g.TextVisible) TextRenderer.DrawText(e.Graphics, g.Text, g.AppearanceGroup.Font, new Rectangle(b.X + 4, b.Y, b.Width - 8, g.CaptionHeight), ForeColor, TextFormatFlags.VerticalCenter);
                }
                else if (item is TabbedGroup t)
                {
                    int x = b.X;
                    foreach (var page in t.TabPages)
                    {
                        var size = TextRenderer.MeasureText(page.Text, Font);
                        var tab = new Rectangle(x, b.Y, size.Width + 12, 22);
                        if (page == t.SelectedTabPage) e.Graphics.FillRectangle(SystemBrushes.Window, tab);
                        e.Graphics.DrawRectangle(SystemPens.ControlDark, tab);
                        TextRenderer.DrawText(e.Graphics, page.Text, Font, tab, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        x = tab.Right;
                    }
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, b.X, b.Y + 22, b.Width - 1, b.Height - 23);
                }
                else if (item is LayoutControlItem ci && ci.TextVisible && !(item is EmptySpaceItem && !(item is SimpleLabelItem)))
                {
                    var r = item is SimpleLabelItem ? b : ci.CaptionBounds;
                    TextRenderer.DrawText(e.Graphics, ci.Text, ci.AppearanceItemCaption.Font, r, ci.AppearanceItemCaption.Options.UseForeColor ? ci.AppearanceItemCaption.ForeColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (var t in Items.OfType<TabbedGroup>())
            {
                if (t.IsHidden) continue;
                var b = t.ScreenBounds;
                int x = b.X;
                for (int i = 0; i < t.TabPages.Count; i++)
                {
                    var tab = new Rectangle(x, b.Y, TextRenderer.MeasureText(t.TabPages[i].Text, Font).Width + 12, 22);
                    if (tab.Contains(e.Location)) { t.SelectedTabPageIndex = i; return; }
                    x = tab.Right;
                }
            }
        }
    }
}
