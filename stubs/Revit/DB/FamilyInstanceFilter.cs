// Stand-in for Autodesk.Revit.DB.FamilyInstanceFilter: passes the instances of one family type.
namespace Autodesk.Revit.DB
{
    public class FamilyInstanceFilter : ElementQuickFilter
    {
        private readonly ElementId familySymbolId;

        public FamilyInstanceFilter(Document document, ElementId familySymbolId) : base(false) { this.familySymbolId = familySymbolId; }

        internal override bool Matches(Element element) { return element is FamilyInstance fi && fi.SymbolId == familySymbolId; }
    }
}
