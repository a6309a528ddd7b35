// Stand-in for DevExpress.Utils.Filtering.QueryLookupDataEventHandler.
using System;

namespace DevExpress.Utils.Filtering
{
    public delegate void QueryLookupDataEventHandler(object sender, QueryLookupDataEventArgs e);
}
