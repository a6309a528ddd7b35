// Stand-in for Autodesk.Revit.DB.FilteredElementIterator: steps through the elements a collector passes.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FilteredElementIterator : IEnumerator<Element>
    {
        private readonly List<Element> elements;
        private int index = -1;

        internal FilteredElementIterator(List<Element> elements) { this.elements = elements; }

        public Element Current { get { return index >= 0 && index < elements.Count ? elements[index] : null; } }
        object System.Collections.IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { if (index < elements.Count) index++; return index < elements.Count; }
        public void Reset() { index = -1; }
        public bool IsDone() { return index >= elements.Count; }
        public void Dispose() { }
    }
}
