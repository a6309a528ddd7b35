// Stand-in for DevExpress.XtraBars.Navigation.AccordionControlElement: a group or item of an AccordionControl.
using System.ComponentModel;

namespace DevExpress.XtraBars.Navigation
{
    public class AccordionControlElement : Component
    {
        private bool expanded, visible = true;
        private string text = string.Empty;

        public AccordionControlElement() { Elements = new AccordionControlElementCollection(null, this); }
        public AccordionControlElement(ElementStyle style) : this() { Style = style; }

        public AccordionControlElementCollection Elements { get; }
        public string Name { get; set; } = string.Empty;
        public string Text { get => text; set { text = value ?? string.Empty; Changed(); } }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public ElementStyle Style { get; set; } = ElementStyle.Group;
        public bool Expanded { get => expanded; set { expanded = value; Changed(); } }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        public bool Enabled { get; set; } = true;
        public AccordionControlElementAppearances Appearance { get; } = new AccordionControlElementAppearances();
        public AccordionControlElementImageOptions ImageOptions { get; } = new AccordionControlElementImageOptions();

        public AccordionControlElement OwnerElement { get; internal set; }
        internal AccordionControl control;
        public AccordionControl AccordionControl => control ?? OwnerElement?.AccordionControl;

        private void Changed() => AccordionControl?.OnElementsChanged();

        public override string ToString() => Text;
    }
}
