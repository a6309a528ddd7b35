// Stand-in for DevExpress.Utils.Filtering.FilteringUIFieldRetrievedEventHandler.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Filtering
{
    public delegate void FilteringUIFieldRetrievedEventHandler(object sender, FilteringUIFieldRetrievedEventArgs e);
}
