// Stand-in for Autodesk.Revit.DB.FamilyTypeSet.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilyTypeSet : IEnumerable<FamilyType>
    {
        private readonly List<FamilyType> items;

        internal FamilyTypeSet(IEnumerable<FamilyType> items) { this.items = new List<FamilyType>(items); }

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(FamilyType item) { return items.Contains(item); }
        public FamilyTypeSetIterator ForwardIterator() { return new FamilyTypeSetIterator(items); }
        public IEnumerator<FamilyType> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
