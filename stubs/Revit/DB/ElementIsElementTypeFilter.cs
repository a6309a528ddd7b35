// Stand-in for Autodesk.Revit.DB.ElementIsElementTypeFilter: passes type elements (or, inverted, the others).
namespace Autodesk.Revit.DB
{
    public class ElementIsElementTypeFilter : ElementQuickFilter
    {
        public ElementIsElementTypeFilter() : base(false) { }
        public ElementIsElementTypeFilter(bool inverted) : base(inverted) { }

        internal override bool Matches(Element element) { return element is ElementType; }
    }
}
