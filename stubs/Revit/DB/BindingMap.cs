// Stand-in for Autodesk.Revit.DB.BindingMap: the project's parameter bindings (definition -> binding).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class BindingMap
    {
        internal readonly List<KeyValuePair<Definition, Binding>> items = new List<KeyValuePair<Definition, Binding>>();

        internal BindingMap() { }

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(Definition key) { return items.Any(kv => kv.Key.Name == key.Name); }
        public Binding get_Item(Definition key) { return items.FirstOrDefault(kv => kv.Key.Name == key.Name).Value; }

        public bool Insert(Definition key, Binding item) { return Insert(key, item, null); }

        // The parameter is shown under the given group.
        public bool Insert(Definition key, Binding item, ForgeTypeId groupTypeId)
        {
            if (Contains(key)) return false;
            items.Add(new KeyValuePair<Definition, Binding>(new InternalDefinition(key.Name, key.StorageType) { DataType = key.GetDataType(), GroupTypeId = groupTypeId }, item));
            return true;
        }

        public bool ReInsert(Definition key, Binding item) { return ReInsert(key, item, null); }

        public bool ReInsert(Definition key, Binding item, ForgeTypeId groupTypeId)
        {
            Remove(key);
            return Insert(key, item, groupTypeId);
        }

        public bool Remove(Definition key) { return items.RemoveAll(kv => kv.Key.Name == key.Name) > 0; }

        public DefinitionBindingMapIterator ForwardIterator() { return new DefinitionBindingMapIterator(items); }
    }
}
