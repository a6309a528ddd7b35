// Stand-in for Autodesk.Revit.DB.ElementSet: a set of elements.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementSet : IEnumerable<Element>
    {
        private readonly List<Element> items = new List<Element>();

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(Element item) { return items.Contains(item); }
        public bool Insert(Element item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Erase(Element item) { return items.Remove(item); }
        public void Clear() { items.Clear(); }
        public IEnumerator<Element> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
