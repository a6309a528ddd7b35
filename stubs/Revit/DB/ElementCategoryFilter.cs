// Stand-in for Autodesk.Revit.DB.ElementCategoryFilter: passes elements of one category.
namespace Autodesk.Revit.DB
{
    public class ElementCategoryFilter : ElementQuickFilter
    {
        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId(category), false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) : base(inverted) { CategoryId = categoryId; }

        public ElementId CategoryId { get; }

        internal override bool Matches(Element element) { return element.Category != null && element.Category.Id == CategoryId; }
    }
}
