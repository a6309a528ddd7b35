// Stand-in for DevExpress.XtraLayout.BaseLayoutItem: an item of a LayoutControl (bounds, caption, visibility).
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        private LayoutVisibility visibility = LayoutVisibility.Always;
        private Point location;
        private Size size = new Size(100, 24);
        private string text = string.Empty;
        private bool textVisible = true;

        public string Name { get; set; } = string.Empty;
        public virtual string Text { get => text; set { text = value ?? string.Empty; Changed(); } }
        public string CustomizationFormText { get; set; } = string.Empty;
        public virtual bool TextVisible { get => textVisible; set { textVisible = value; Changed(); } }
        public Size TextSize { get; set; } = new Size(50, 20);
        public Locations TextLocation { get; set; } = Locations.Default;
        public int TextToControlDistance { get; set; } = 5;
        public object Tag { get; set; }
        public bool AllowHotTrack { get; set; }
        public bool AllowHide { get; set; } = true;
        public bool Enabled { get; set; } = true;

        public Point Location { get => location; set { location = value; Changed(); } }
        public Size Size { get => size; set { size = value; Changed(); } }
        public int Width { get => size.Width; set => Size = new Size(value, size.Height); }
        public int Height { get => size.Height; set => Size = new Size(size.Width, value); }
        public int X { get => location.X; set => Location = new Point(value, location.Y); }
        public int Y { get => location.Y; set => Location = new Point(location.X, value); }
        public Rectangle Bounds => new Rectangle(location, size);

        public Padding Padding { get; set; } = new Padding(2);
        public Padding Spacing { get; set; } = new Padding(0);

        public LayoutVisibility Visibility
        {
            get => visibility;
            set { if (visibility == value) return; visibility = value; Changed(); }
        }

        public virtual bool IsHidden => visibility == LayoutVisibility.Never || (Parent != null && Parent.IsHidden);

        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemCaptionDisabled { get; } = new AppearanceObject();
        public BaseLayoutItemOptionsToolTip OptionsToolTip { get; } = new BaseLayoutItemOptionsToolTip();
        public BaseLayoutItemOptionsPrint OptionsPrint { get; } = new BaseLayoutItemOptionsPrint();
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }

        public LayoutGroup Parent { get; set; }

        public virtual LayoutControl Owner => Parent?.Owner;

        public bool IsGroup => this is LayoutGroup;

        private int initCount;
        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0 && --initCount == 0) Changed(); }

        protected internal virtual void Changed() { if (initCount == 0) Owner?.UpdateLayout(); }

        /// <summary>Bounds in the LayoutControl's client coordinates (parents' locations and group borders added).</summary>
        internal virtual Rectangle ScreenBounds
        {
            get
            {
                var origin = Parent?.ClientOrigin ?? Point.Empty;
                return new Rectangle(origin.X + location.X, origin.Y + location.Y, size.Width, size.Height);
            }
        }

        public override string ToString() => Name;
    }
}
