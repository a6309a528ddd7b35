// Stand-in for DevExpress.XtraBars.Navigation.AccordionControlElementCollection: the child elements of an accordion or element.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Navigation
{
    public class AccordionControlElementCollection : Collection<AccordionControlElement>
    {
        private readonly AccordionControl control;
        private readonly AccordionControlElement owner;

        public AccordionControlElementCollection(AccordionControl control, AccordionControlElement owner) { this.control = control; this.owner = owner; }

        public void AddRange(AccordionControlElement[] elements) { foreach (var e in elements) Add(e); }

        protected override void InsertItem(int index, AccordionControlElement item)
        {
            base.InsertItem(index, item);
            item.OwnerElement = owner;
            item.control = control;
            (control ?? owner?.AccordionControl)?.OnElementsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerElement = null;
            this[index].control = null;
            base.RemoveItem(index);
            (control ?? owner?.AccordionControl)?.OnElementsChanged();
        }

        protected override void ClearItems()
        {
            foreach (var e in this) { e.OwnerElement = null; e.control = null; }
            base.ClearItems();
            (control ?? owner?.AccordionControl)?.OnElementsChanged();
        }
    }
}
