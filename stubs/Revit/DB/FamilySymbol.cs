// Stand-in for Autodesk.Revit.DB.FamilySymbol: a type of a family.
namespace Autodesk.Revit.DB
{
    public class FamilySymbol : ElementType
    {
        protected internal FamilySymbol() { }

        internal ElementId FamilyId { get; set; } = ElementId.InvalidElementId;

        public Family Family { get { return Document?.GetElement(FamilyId) as Family; } }
        public override string FamilyName { get { return Family?.Name ?? string.Empty; } }
        public bool IsActive { get; private set; }
        public void Activate() { IsActive = true; }

        internal override Parameter BuiltInParameterValue(BuiltInParameter parameterId)
        {
            switch (parameterId)
            {
                case BuiltInParameter.SYMBOL_NAME_PARAM: return ReadOnly("Type Name", Name);
                case BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM: return ReadOnly("Family Name", FamilyName);
                default: return null;
            }
        }

        private Parameter ReadOnly(string name, string value)
        {
            return new Parameter(this, new InternalDefinition(name, StorageType.String)) { value = value, IsReadOnly = true };
        }
    }
}
