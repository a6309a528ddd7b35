// Stand-in for Autodesk.Revit.DB.ElementSlowFilter.
namespace Autodesk.Revit.DB
{
    public abstract class ElementSlowFilter : ElementFilter
    {
        internal ElementSlowFilter(bool inverted) : base(inverted) { }
    }
}
