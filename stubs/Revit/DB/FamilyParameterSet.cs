// Stand-in for Autodesk.Revit.DB.FamilyParameterSet.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilyParameterSet : IEnumerable<FamilyParameter>
    {
        private readonly List<FamilyParameter> items;

        internal FamilyParameterSet(IEnumerable<FamilyParameter> items) { this.items = new List<FamilyParameter>(items); }

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(FamilyParameter item) { return items.Contains(item); }
        public IEnumerator<FamilyParameter> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
