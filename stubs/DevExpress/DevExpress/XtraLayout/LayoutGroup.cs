// Stand-in for DevExpress.XtraLayout.LayoutGroup: a layout item that holds other items.
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public abstract class LayoutGroup : BaseLayoutItem
    {
        internal LayoutControl ownerControl;
        internal TabbedGroup tabOwner;

        protected LayoutGroup() { Items = new LayoutGroupItemCollection(this); Padding = new Padding(0); }

        public LayoutGroupItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; } = DefaultBoolean.Default;
        public bool Expanded { get; set; } = true;
        public bool AllowCustomizeChildren { get; set; } = true;
        public DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection CustomHeaderButtons { get; } = new DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection();
        public bool ExpandButtonVisible { get; set; }
        public TextAlignModeGroup TextAlignMode { get; set; } = TextAlignModeGroup.UseParentOptions;
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTabPage { get; } = new AppearanceObject();

        public override LayoutControl Owner => ownerControl ?? Parent?.Owner ?? tabOwner?.Owner;

        public override bool IsHidden => base.IsHidden || (tabOwner != null && (tabOwner.IsHidden || tabOwner.SelectedTabPage != this));

        internal override Rectangle ScreenBounds
        {
            get
            {
                if (tabOwner == null) return base.ScreenBounds;
                var o = tabOwner.PageOrigin;
                return new Rectangle(o.X + Location.X, o.Y + Location.Y, Size.Width, Size.Height);
            }
        }

        public int CaptionHeight => GroupBordersVisible && TextVisible ? 22 : 0;

        /// <summary>Where child locations start, in the LayoutControl's client coordinates.</summary>
        internal virtual Point ClientOrigin
        {
            get
            {
                var b = ScreenBounds;
                int border = GroupBordersVisible ? 2 : 0;
                return new Point(b.X + border, b.Y + border + CaptionHeight);
            }
        }

        public T AddItem<T>(T item) where T : BaseLayoutItem { Items.Add(item); return item; }
        public LayoutControlItem AddItem(BaseLayoutItem item) { Items.Add(item); return item as LayoutControlItem; }
        public LayoutControlItem AddItem() => (LayoutControlItem)AddItem(new LayoutControlItem());
        public LayoutControlItem AddItem(string text, System.Windows.Forms.Control control)
        {
            var item = new LayoutControlItem { Text = text, Control = control };
            Items.Add(item);
            return item;
        }
        public LayoutControlGroup AddGroup(string text = "")
        {
            var g = new LayoutControlGroup { Text = text };
            Items.Add(g);
            return g;
        }
        public TabbedControlGroup AddTabbedGroup()
        {
            var g = new TabbedControlGroup();
            Items.Add(g);
            return g;
        }
        public void Remove(BaseLayoutItem item) => Items.Remove(item);

        internal System.Collections.Generic.IEnumerable<BaseLayoutItem> AllItems()
        {
            foreach (var i in Items.ToList())
            {
                yield return i;
                if (i is LayoutGroup g) foreach (var c in g.AllItems()) yield return c;
                if (i is TabbedGroup t) foreach (var page in t.TabPages) { yield return page; foreach (var c in page.AllItems()) yield return c; }
            }
        }
    }
}
