// Stand-in for DevExpress.XtraLayout.LayoutControlItem: a layout item that hosts a control next to its caption.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;

        public LayoutControlItem() { }
        public LayoutControlItem(LayoutControl layoutControl, Control control) { Control = control; layoutControl?.Root.AddItem(this); }

        public Control Control
        {
            get => control;
            set { control = value; Changed(); }
        }

        public SizeConstraintsType SizeConstraintsType { get; set; } = SizeConstraintsType.Default;
        public ContentAlignment ControlAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public TextAlignModeItem TextAlignMode { get; set; } = TextAlignModeItem.UseParentOptions;
        public ContentAlignment ContentHorzAlignment { get; set; }
        public bool ContentVisible { get; set; } = true;
        public LayoutControlItemImageOptions ImageOptions { get; } = new LayoutControlItemImageOptions();

        /// <summary>Places the hosted control in the item's bounds, after the caption.</summary>
        internal void ArrangeControl()
        {
            if (control == null) return;
            control.Visible = !IsHidden && ContentVisible;
            if (IsHidden) return;
            var r = ScreenBounds;
            r = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, r.Width - Padding.Width, r.Height - Padding.Height);
            if (TextVisible)
            {
                int gap = TextSize.Width + TextToControlDistance;
                switch (TextLocation)
                {
                    case Locations.Top: r = new Rectangle(r.X, r.Y + TextSize.Height + TextToControlDistance, r.Width, r.Height - TextSize.Height - TextToControlDistance); break;
                    case Locations.Bottom: r = new Rectangle(r.X, r.Y, r.Width, r.Height - TextSize.Height - TextToControlDistance); break;
                    case Locations.Right: r = new Rectangle(r.X, r.Y, r.Width - gap, r.Height); break;
                    default: r = new Rectangle(r.X + gap, r.Y, r.Width - gap, r.Height); break;
                }
            }
            if (r.Width > 0 && r.Height > 0) control.Bounds = r;
        }

        /// <summary>Bounds of the caption in the LayoutControl's client coordinates.</summary>
        internal Rectangle CaptionBounds
        {
            get
            {
                var r = ScreenBounds;
                r = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, r.Width - Padding.Width, r.Height - Padding.Height);
                switch (TextLocation)
                {
                    case Locations.Top: return new Rectangle(r.X, r.Y, r.Width, TextSize.Height);
                    case Locations.Bottom: return new Rectangle(r.X, r.Bottom - TextSize.Height, r.Width, TextSize.Height);
                    case Locations.Right: return new Rectangle(r.Right - TextSize.Width, r.Y, TextSize.Width, r.Height);
                    default: return new Rectangle(r.X, r.Y, TextSize.Width, r.Height);
                }
            }
        }
    }
}
