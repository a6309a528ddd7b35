// Stand-in for Autodesk.Revit.DB.ExtensibleStorage.FieldBuilder.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class FieldBuilder
    {
        private readonly Field field;

        internal FieldBuilder(Field field) { this.field = field; }

        public FieldBuilder SetDocumentation(string documentation) { field.Documentation = documentation ?? string.Empty; return this; }
        public FieldBuilder SetSpec(ForgeTypeId spec) { return this; }
        public bool NeedsUnits() { return false; }
    }
}
