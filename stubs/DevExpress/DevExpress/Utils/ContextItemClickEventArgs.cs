// Stand-in for DevExpress.Utils.ContextItemClickEventArgs: the context item clicked and the data item (a view's row handle) it stands over.
using System;

namespace DevExpress.Utils
{
    public class ContextItemClickEventArgs : EventArgs
    {
        public ContextItemClickEventArgs(ContextItem item, object dataItem) { Item = item; DataItem = dataItem; }

        public ContextItem Item { get; }
        public object DataItem { get; }
    }
}
