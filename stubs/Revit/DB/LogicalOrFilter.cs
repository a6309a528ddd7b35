// Stand-in for Autodesk.Revit.DB.LogicalOrFilter: passes elements passing any filter.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class LogicalOrFilter : ElementLogicalFilter
    {
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) : base(new[] { filter1, filter2 }) { }
        public LogicalOrFilter(IList<ElementFilter> filters) : base(filters) { }

        internal override bool Matches(Element element) { return filters.Any(f => f.PassesFilter(element)); }
    }
}
