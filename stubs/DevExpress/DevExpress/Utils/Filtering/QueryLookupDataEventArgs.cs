// Stand-in for DevExpress.Utils.Filtering.QueryLookupDataEventArgs: the values offered for a filtered field.
using System;

namespace DevExpress.Utils.Filtering
{
    public class QueryLookupDataEventArgs : EventArgs
    {
        public QueryLookupDataEventArgs(string propertyPath) { PropertyPath = propertyPath; }
        public string PropertyPath { get; }
        public LookupDataResult Result { get; } = new LookupDataResult();
    }
}
