// Stand-in for Autodesk.Revit.DB.ExternalDefinition: a shared parameter definition of a shared parameter file.
using System;

namespace Autodesk.Revit.DB
{
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(DefinitionGroup owner, string name, Guid guid, ForgeTypeId dataType, string description, bool visible, bool userModifiable)
            : base(name, StorageTypeOf(dataType))
        {
            OwnerGroup = owner;
            GUID = guid;
            DataType = dataType;
            Description = description ?? string.Empty;
            Visible = visible;
            UserModifiable = userModifiable;
        }

        public Guid GUID { get; }
        public DefinitionGroup OwnerGroup { get; }
        public string Description { get; }
        public bool Visible { get; }
        public bool UserModifiable { get; }

        internal static StorageType StorageTypeOf(ForgeTypeId spec)
        {
            if (spec == null) return StorageType.String;
            if (spec == SpecTypeId.String.Text || spec == SpecTypeId.String.Url) return StorageType.String;
            if (spec == SpecTypeId.Reference.Image || spec == SpecTypeId.Reference.Material) return StorageType.ElementId;
            if (spec == SpecTypeId.Boolean.YesNo || spec == SpecTypeId.Int.Integer) return StorageType.Integer;
            return StorageType.Double;
        }
    }
}
