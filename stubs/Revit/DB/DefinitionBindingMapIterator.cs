// Stand-in for Autodesk.Revit.DB.DefinitionBindingMapIterator.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DefinitionBindingMapIterator
    {
        private readonly List<KeyValuePair<Definition, Binding>> items;
        private int index = -1;

        internal DefinitionBindingMapIterator(IEnumerable<KeyValuePair<Definition, Binding>> items) { this.items = new List<KeyValuePair<Definition, Binding>>(items); }

        public Definition Key { get { return items[index].Key; } }
        public object Current { get { return items[index].Value; } }
        public bool MoveNext() { return ++index < items.Count; }
        public void Reset() { index = -1; }
    }
}
