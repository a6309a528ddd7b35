// Stand-in for Autodesk.Revit.DB.LogicalAndFilter: passes elements passing every filter.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class LogicalAndFilter : ElementLogicalFilter
    {
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) : base(new[] { filter1, filter2 }) { }
        public LogicalAndFilter(IList<ElementFilter> filters) : base(filters) { }

        internal override bool Matches(Element element) { return filters.All(f => f.PassesFilter(element)); }
    }
}
