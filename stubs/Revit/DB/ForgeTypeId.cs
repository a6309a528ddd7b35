// Stand-in for Autodesk.Revit.DB.ForgeTypeId: an identifier of a unit, spec, group or symbol.
using System;

namespace Autodesk.Revit.DB
{
    public class ForgeTypeId : IEquatable<ForgeTypeId>, IDisposable
    {
        public ForgeTypeId() { TypeId = string.Empty; }
        public ForgeTypeId(string typeId) { TypeId = typeId ?? string.Empty; }

        public string TypeId { get; set; }
        public bool Empty() { return TypeId.Length == 0; }
        /// <summary>Same identifier, whatever the version ("...-1.0.0").</summary>
        public bool NameEquals(ForgeTypeId other) { return !ReferenceEquals(other, null) && Unversioned(TypeId) == Unversioned(other.TypeId); }
        private static string Unversioned(string id) { int i = id.LastIndexOf('-'); return i > id.IndexOf(':') && i > 0 ? id.Substring(0, i) : id; }

        public bool Equals(ForgeTypeId other) { return !ReferenceEquals(other, null) && other.TypeId == TypeId; }
        public override bool Equals(object obj) { return Equals(obj as ForgeTypeId); }
        public override int GetHashCode() { return TypeId.GetHashCode(); }
        public override string ToString() { return TypeId; }
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) { return !(a == b); }
        public void Dispose() { }
    }
}
