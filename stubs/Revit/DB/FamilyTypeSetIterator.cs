// Stand-in for Autodesk.Revit.DB.FamilyTypeSetIterator.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilyTypeSetIterator : IEnumerator
    {
        private readonly List<FamilyType> items;
        private int index = -1;

        internal FamilyTypeSetIterator(List<FamilyType> items) { this.items = items; }

        public object Current { get { return items[index]; } }
        public bool MoveNext() { return ++index < items.Count; }
        public void Reset() { index = -1; }
    }
}
