// Stand-in for Autodesk.Revit.DB.NestedFamilyTypeReference: a reference to a type of a family nested in a family.
namespace Autodesk.Revit.DB
{
    public class NestedFamilyTypeReference : ElementType
    {
        protected internal NestedFamilyTypeReference() { }

        public string TypeName { get { return Name; } }
        public override string FamilyName { get { return NestedFamilyName; } }
        internal string NestedFamilyName { get; set; } = string.Empty;
    }
}
