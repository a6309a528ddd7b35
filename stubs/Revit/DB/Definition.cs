// Stand-in for Autodesk.Revit.DB.Definition: the name and value kind of a parameter.
namespace Autodesk.Revit.DB
{
    public abstract class Definition
    {
        internal Definition(string name, StorageType storageType)
        {
            Name = name;
            StorageType = storageType;
        }

        public string Name { get; }
        internal StorageType StorageType { get; set; }
        internal ForgeTypeId DataType { get; set; }
        internal ForgeTypeId GroupTypeId { get; set; }

        // The spec of the values: given, or the plain one for the storage type.
        public virtual ForgeTypeId GetDataType()
        {
            if (DataType != null) return DataType;
            switch (StorageType)
            {
                case StorageType.Double: return SpecTypeId.Length;
                case StorageType.Integer: return SpecTypeId.Int.Integer;
                case StorageType.String: return SpecTypeId.String.Text;
                default: return new ForgeTypeId();
            }
        }

        public virtual ForgeTypeId GetGroupTypeId() { return GroupTypeId ?? new ForgeTypeId(); }
    }
}
