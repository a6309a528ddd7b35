// Stand-in for Autodesk.Revit.DB.ElementMulticategoryFilter: passes elements of any of several categories.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementMulticategoryFilter : ElementQuickFilter
    {
        private readonly HashSet<ElementId> categoryIds;

        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) : this(categories, false) { }
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted) : base(inverted) { categoryIds = new HashSet<ElementId>(categories.Select(c => new ElementId(c))); }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds) : this(categoryIds, false) { }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted) : base(inverted) { this.categoryIds = new HashSet<ElementId>(categoryIds); }

        public ICollection<ElementId> GetCategoryIds() { return categoryIds.ToList(); }

        internal override bool Matches(Element element) { return element.Category != null && categoryIds.Contains(element.Category.Id); }
    }
}
