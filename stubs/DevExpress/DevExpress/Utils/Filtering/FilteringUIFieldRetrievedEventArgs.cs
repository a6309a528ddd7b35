// Stand-in for DevExpress.Utils.Filtering.FilteringUIFieldRetrievedEventArgs.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public class FilteringUIFieldRetrievedEventArgs : EventArgs
    {
        public FilteringUIFieldRetrievedEventArgs(string propertyPath, Type propertyType) { PropertyPath = propertyPath; PropertyType = propertyType; }
        public string PropertyPath { get; }
        public Type PropertyType { get; }
    }
}
