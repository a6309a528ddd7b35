// Stand-in for DevExpress.Utils.Filtering.FilteringUICustomizeTemplateEventHandler.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public delegate void FilteringUICustomizeTemplateEventHandler(object sender, FilteringUICustomizeTemplateEventArgs e);
}
