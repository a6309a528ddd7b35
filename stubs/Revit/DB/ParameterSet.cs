// Stand-in for Autodesk.Revit.DB.ParameterSet: a set of parameters.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> items = new List<Parameter>();

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Insert(Parameter item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Contains(Parameter item) { return items.Contains(item); }
        public bool Erase(Parameter item) { return items.Remove(item); }
        public void Clear() { items.Clear(); }
        public IEnumerator<Parameter> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
