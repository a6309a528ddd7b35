// Stand-in for Autodesk.Revit.DB.InternalDefinition: the definition of a parameter in a document.
namespace Autodesk.Revit.DB
{
    public class InternalDefinition : Definition
    {
        private static long nextParameterId = 1;

        internal InternalDefinition(string name, StorageType storageType) : base(name, storageType)
        {
            BuiltInParameter = BuiltInParameter.INVALID;
            Id = new ElementId(System.Threading.Interlocked.Increment(ref nextParameterId) + 100000);
        }

        internal InternalDefinition(string name, StorageType storageType, BuiltInParameter builtIn) : base(name, storageType)
        {
            BuiltInParameter = builtIn;
            Id = new ElementId(builtIn);
        }

        public BuiltInParameter BuiltInParameter { get; }
        public bool VariesAcrossGroups { get; private set; }

        public void SetAllowVaryBetweenGroups(Document document, bool allowVaryBetweenInstances)
        {
            VariesAcrossGroups = allowVaryBetweenInstances;
        }
        public ElementId Id { get; }
    }
}
