// Stand-in for DevExpress.XtraBars.Navigation.ElementClickEventArgs: the clicked accordion element.
using System;

namespace DevExpress.XtraBars.Navigation
{
    public class ElementClickEventArgs : EventArgs
    {
        public ElementClickEventArgs(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
        public bool Handled { get; set; }
    }
}
