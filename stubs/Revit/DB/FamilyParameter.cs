// Stand-in for Autodesk.Revit.DB.FamilyParameter: a parameter of a family document, with a value per family type.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilyParameter
    {
        private static long nextId = 1;
        internal readonly List<Parameter> associated = new List<Parameter>();

        internal FamilyParameter(FamilyManager manager, Definition definition, bool isInstance, Guid? guid)
        {
            Manager = manager;
            Definition = definition;
            IsInstance = isInstance;
            GUIDValue = guid;
            Id = new ElementId(System.Threading.Interlocked.Increment(ref nextId) + 500000);
        }

        internal FamilyManager Manager { get; }
        internal Guid? GUIDValue { get; set; }
        public Definition Definition { get; internal set; }
        public ElementId Id { get; }
        public bool IsInstance { get; internal set; }
        public bool IsShared { get { return GUIDValue.HasValue; } }
        public Guid GUID { get { if (!GUIDValue.HasValue) throw new InvalidOperationException("The parameter is not shared."); return GUIDValue.Value; } }
        public StorageType StorageType { get { return Definition.StorageType; } }
        public string Formula { get; internal set; }
        public bool IsDeterminedByFormula { get { return !string.IsNullOrEmpty(Formula); } }
        public bool CanAssignFormula { get { return StorageType != StorageType.ElementId; } }
        public bool IsReporting { get; internal set; }
        public bool IsReadOnly { get { return false; } }
        public bool UserModifiable { get { return true; } }
        public string Description { get; internal set; } = string.Empty;
        public ParameterSet AssociatedParameters
        {
            get { var set = new ParameterSet(); foreach (var p in associated) set.Insert(p); return set; }
        }
    }
}
