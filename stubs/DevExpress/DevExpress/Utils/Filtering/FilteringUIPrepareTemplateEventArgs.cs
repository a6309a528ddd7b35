// Stand-in for DevExpress.Utils.Filtering.FilteringUIPrepareTemplateEventArgs.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public class FilteringUIPrepareTemplateEventArgs : EventArgs
    {
        public FilteringUIPrepareTemplateEventArgs(string propertyPath, Control template) { PropertyPath = propertyPath; Template = template; }
        public string PropertyPath { get; }
        public Control Template { get; set; }
    }
}
