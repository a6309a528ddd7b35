// Stand-in for DevExpress.Utils.Filtering.LookupDataResult: The lookup values a handler supplies.
using System;

namespace DevExpress.Utils.Filtering
{
    public class LookupDataResult
    {
        public object DataSource { get; set; }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public int Top { get; set; }
    }
}
