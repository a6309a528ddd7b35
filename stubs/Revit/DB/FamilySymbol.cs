// Stand-in for Autodesk.Revit.DB.FamilySymbol: a type of a family.
using System.Linq;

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

        // A copy of this type (same family, same parameter values) under a new name.
        public ElementType Duplicate(string name)
        {
            if (Document == null || !Document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            if (Document.AllElements.OfType<FamilySymbol>().Any(s => s.FamilyId == FamilyId && s.Name == name))
                throw new Autodesk.Revit.Exceptions.ArgumentException("A type with this name already exists: " + name);
            var copy = new FamilySymbol { FamilyId = FamilyId, Category = Category };
            copy.Name = name;
            foreach (var p in parameterList)
            {
                var c = copy.AddParameter(p.Definition.Name, p.StorageType);
                c.value = p.value; c.GUIDValue = p.GUIDValue; c.IsReadOnly = p.IsReadOnly;
            }
            return Document.AddElement(copy);
        }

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
