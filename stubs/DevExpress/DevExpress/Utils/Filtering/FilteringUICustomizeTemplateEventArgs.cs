// Stand-in for DevExpress.Utils.Filtering.FilteringUICustomizeTemplateEventArgs.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public class FilteringUICustomizeTemplateEventArgs : EventArgs
    {
        public FilteringUICustomizeTemplateEventArgs(string propertyPath, Control template) { PropertyPath = propertyPath; Template = template; }
        public string PropertyPath { get; }
        public Control Template { get; set; }
    }
}
