// Stand-in for Autodesk.Revit.DB.ElementId: the id of an element in the in-memory model.
using System;

namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>, IComparable<ElementId>, IDisposable
    {
        public static ElementId InvalidElementId { get { return new ElementId(-1L); } }

        public ElementId(long id) { Value = id; }
        public ElementId(int id) { Value = id; }
        public ElementId(BuiltInCategory category) { Value = (long)category; }
        public ElementId(BuiltInParameter parameter) { Value = (long)parameter; }

        public long Value { get; }
        public int IntegerValue { get { return (int)Value; } }

        public bool Equals(ElementId other) { return !ReferenceEquals(other, null) && other.Value == Value; }
        public override bool Equals(object obj) { return Equals(obj as ElementId); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public int Compare(ElementId id) { return CompareTo(id); }
        public int CompareTo(ElementId other) { return Value.CompareTo(other?.Value ?? long.MinValue); }
        public override string ToString() { return Value.ToString(); }
        public void Dispose() { }

        public static bool operator ==(ElementId a, ElementId b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(ElementId a, ElementId b) { return !(a == b); }
        public static bool operator <(ElementId a, ElementId b) { return a.CompareTo(b) < 0; }
        public static bool operator >(ElementId a, ElementId b) { return a.CompareTo(b) > 0; }
    }
}
