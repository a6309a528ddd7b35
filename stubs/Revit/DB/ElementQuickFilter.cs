// Stand-in for Autodesk.Revit.DB.ElementQuickFilter.
namespace Autodesk.Revit.DB
{
    public abstract class ElementQuickFilter : ElementFilter
    {
        internal ElementQuickFilter(bool inverted) : base(inverted) { }
    }
}
