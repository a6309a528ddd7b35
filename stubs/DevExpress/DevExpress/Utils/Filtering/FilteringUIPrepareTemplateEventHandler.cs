// Stand-in for DevExpress.Utils.Filtering.FilteringUIPrepareTemplateEventHandler.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public delegate void FilteringUIPrepareTemplateEventHandler(object sender, FilteringUIPrepareTemplateEventArgs e);
}
