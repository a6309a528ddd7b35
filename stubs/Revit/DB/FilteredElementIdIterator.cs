// Stand-in for Autodesk.Revit.DB.FilteredElementIdIterator.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FilteredElementIdIterator : IEnumerator<ElementId>
    {
        private readonly List<ElementId> ids;
        private int index = -1;

        internal FilteredElementIdIterator(IEnumerable<ElementId> ids) { this.ids = new List<ElementId>(ids); }

        public ElementId Current { get { return ids[index]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++index < ids.Count; }
        public void Reset() { index = -1; }
        public bool IsDone() { return index >= ids.Count; }
        public void Dispose() { }
    }
}
