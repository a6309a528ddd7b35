// Stand-in for Autodesk.Revit.DB.ElementBinding: a binding to the elements of some categories.
namespace Autodesk.Revit.DB
{
    public abstract class ElementBinding : Binding
    {
        internal ElementBinding(CategorySet categories) { Categories = categories ?? new CategorySet(); }

        public CategorySet Categories { get; set; }
    }
}
