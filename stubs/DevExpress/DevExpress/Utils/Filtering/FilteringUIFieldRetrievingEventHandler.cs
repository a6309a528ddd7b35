// Stand-in for DevExpress.Utils.Filtering.FilteringUIFieldRetrievingEventHandler.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public delegate void FilteringUIFieldRetrievingEventHandler(object sender, FilteringUIFieldRetrievingEventArgs e);
}
