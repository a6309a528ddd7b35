// Stand-in for DevExpress.XtraBars.Navigation.AccordionControl: a navigation list of group and item elements; clicking an element raises ElementClick and selects it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    public class AccordionControl : Control, ISupportInitialize
    {
        private AccordionControlElement selectedElement;
        private readonly List<KeyValuePair<Rectangle, AccordionControlElement>> rows = new List<KeyValuePair<Rectangle, AccordionControlElement>>();

        public AccordionControl()
        {
            Elements = new AccordionControlElementCollection(this, null);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public AccordionControlElementCollection Elements { get; }
        public bool AllowItemSelection { get; set; }
        public bool ExpandGroupOnHeaderClick { get; set; } = true;
        public bool ExpandItemOnHeaderClick { get; set; } = true;
        public bool ShowGroupExpandButtons { get; set; } = true;
        public bool ShowItemExpandButtons { get; set; } = true;
        public ScrollBarMode ScrollBarMode { get; set; } = ScrollBarMode.Default;
        public AccordionOptionsMinimizing OptionsMinimizing { get; } = new AccordionOptionsMinimizing();
        public DevExpress.XtraEditors.IStyleController StyleController { get; set; }

        public AccordionControlElement SelectedElement
        {
            get => selectedElement;
            set
            {
                if (selectedElement == value) return;
                selectedElement = value;
                SelectedElementChanged?.Invoke(this, new SelectedElementChangedEventArgs(value));
                Invalidate();
            }
        }

        public event ElementClickEventHandler ElementClick;
        public event SelectedElementChangedEventHandler SelectedElementChanged;

        public void BeginInit() { }
        public void EndInit() => Invalidate();

        /// <summary>Calls the action for every element, groups and their items, depth first.</summary>
        public void ForEachElement(Action<AccordionControlElement> action)
        {
            void Walk(AccordionControlElementCollection items) { foreach (var e in items) { action(e); Walk(e.Elements); } }
            Walk(Elements);
        }

        /// <summary>Clicks an element as the user would: raises ElementClick, then toggles a group or selects an item.</summary>
        public void PerformClick(AccordionControlElement element)
        {
            if (element == null || !element.Enabled) return;
            var e = new ElementClickEventArgs(element);
            ElementClick?.Invoke(this, e);
            if (e.Handled) return;
            if (element.Style == ElementStyle.Group) { if (ExpandGroupOnHeaderClick) element.Expanded = !element.Expanded; }
            else if (AllowItemSelection) SelectedElement = element;
        }

        internal void OnElementsChanged() => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            rows.Clear();
            int y = 0, h = Font.Height + 12;
            void Draw(AccordionControlElementCollection items, int indent)
            {
                foreach (var el in items)
                {
                    if (!el.Visible) continue;
                    var r = new Rectangle(0, y, Width, h);
                    var app = el.Enabled ? el.Appearance.Normal : el.Appearance.Disabled;
                    if (el == selectedElement) e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
                    var font = app.Options.UseFont ? app.Font : (el.Style == ElementStyle.Group ? new Font(Font, FontStyle.Bold) : Font);
                    TextRenderer.DrawText(e.Graphics, el.Text, font, new Rectangle(indent, y, Width - indent, h), el == selectedElement ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    rows.Add(new KeyValuePair<Rectangle, AccordionControlElement>(r, el));
                    y += h;
                    if (el.Expanded) Draw(el.Elements, indent + 16);
                }
            }
            Draw(Elements, 6);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var row in rows) if (row.Key.Contains(e.Location)) { PerformClick(row.Value); return; }
        }
    }
}
