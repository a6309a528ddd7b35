// Stand-in for Autodesk.Revit.DB.Family: a loaded family and its types (symbols).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Family : Element
    {
        protected internal Family() { }

        // The category of the family's types and instances (a Family element itself has no category).
        public Category FamilyCategory { get { return familyCategory; } set { familyCategory = value; Touch(false); } }
        private Category familyCategory;
        public bool IsEditable { get { return true; } }
        public bool IsInPlace { get { return false; } }
        public bool IsOwnerFamily { get; internal set; }
        public FamilyPlacementType FamilyPlacementType { get; internal set; } = FamilyPlacementType.OneLevelBased;

        // Instance parameters of the family: every new instance gets a copy with the default value.
        internal readonly List<Parameter> instanceParameters = new List<Parameter>();

        public ISet<ElementId> GetFamilySymbolIds()
        {
            if (Document == null) return new HashSet<ElementId>();
            return new HashSet<ElementId>(Document.AllElements.OfType<FamilySymbol>().Where(s => s.FamilyId == Id).Select(s => s.Id));
        }
    }
}
