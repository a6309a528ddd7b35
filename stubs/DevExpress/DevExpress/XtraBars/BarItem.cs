// Stand-in for DevExpress.XtraBars.BarItem: a command of a ribbon or bar; PerformClick raises ItemClick.
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public abstract class BarItem : Component
    {
        private string caption = string.Empty;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;

        public string Name { get; set; } = string.Empty;
        public int Id { get; set; } = -1;
        public object Tag { get; set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; } = BarItemPaintStyle.Standard;
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; } = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;

        public virtual string Caption { get => caption; set { caption = value ?? string.Empty; OnItemChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnItemChanged(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; OnItemChanged(); } }

        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public BarManager Manager { get; set; }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemDoubleClick;
        internal event EventHandler Changed;

        /// <summary>Clicks the item as the user would: raises ItemClick when the item is enabled.</summary>
        public virtual void PerformClick() => PerformClick(null);

        public virtual void PerformClick(BarItemLink link)
        {
            if (!enabled) return;
            OnClick(link);
        }

        protected virtual void OnClick(BarItemLink link)
        {
            var e = new ItemClickEventArgs(this, link);
            ItemClick?.Invoke(this, e);
            Manager?.RaiseItemClick(e);
        }

        protected void OnItemChanged() { if (updateCount == 0) Changed?.Invoke(this, EventArgs.Empty); }

        public void Refresh() => OnItemChanged();

        private int updateCount;
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnItemChanged(); }

        public override string ToString() => Caption;
    }
}
