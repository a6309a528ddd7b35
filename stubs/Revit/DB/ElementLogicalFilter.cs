// Stand-in for Autodesk.Revit.DB.ElementLogicalFilter: combines filters.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementLogicalFilter : ElementFilter
    {
        internal readonly List<ElementFilter> filters;

        internal ElementLogicalFilter(IEnumerable<ElementFilter> filters) : base(false) { this.filters = filters.ToList(); }

        public IList<ElementFilter> GetFilters() { return filters.ToList(); }
        public void SetFilters(IList<ElementFilter> newFilters) { filters.Clear(); filters.AddRange(newFilters); }
    }
}
