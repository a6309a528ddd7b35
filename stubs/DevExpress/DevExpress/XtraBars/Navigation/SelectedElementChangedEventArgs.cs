// Stand-in for DevExpress.XtraBars.Navigation.SelectedElementChangedEventArgs: the newly selected accordion element.
using System;

namespace DevExpress.XtraBars.Navigation
{
    public class SelectedElementChangedEventArgs : EventArgs
    {
        public SelectedElementChangedEventArgs(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
    }
}
