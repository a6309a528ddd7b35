// Stand-in for Autodesk.Revit.DB.ElementType: a type element.
namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        protected internal ElementType() { }

        public virtual string FamilyName { get { return string.Empty; } }
    }
}
