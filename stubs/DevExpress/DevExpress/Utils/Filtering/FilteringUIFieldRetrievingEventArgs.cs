// Stand-in for DevExpress.Utils.Filtering.FilteringUIFieldRetrievingEventArgs (a field about to be listed by a FilteringUIContext).
// (FilteringUIFieldRetrieving/Retrieved, CustomizeTemplate, PrepareTemplate).
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public class FilteringUIFieldRetrievingEventArgs : EventArgs
    {
        public FilteringUIFieldRetrievingEventArgs(string propertyPath, Type propertyType) { PropertyPath = propertyPath; PropertyType = propertyType; }
        public string PropertyPath { get; }
        public Type PropertyType { get; }
        public bool Handled { get; set; }
        public bool Cancel { get; set; }
    }
}
