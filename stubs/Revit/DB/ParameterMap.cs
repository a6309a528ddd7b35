// Stand-in for Autodesk.Revit.DB.ParameterMap: parameters keyed by name.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ParameterMap : IEnumerable<Parameter>
    {
        private readonly Dictionary<string, Parameter> items = new Dictionary<string, Parameter>();
        private readonly List<Parameter> order = new List<Parameter>();

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(string key) { return key != null && items.ContainsKey(key); }
        public Parameter get_Item(string key) { Parameter p; return key != null && items.TryGetValue(key, out p) ? p : null; }
        public void Insert(string key, Parameter item) { if (!items.ContainsKey(key)) order.Add(item); items[key] = item; }
        public IEnumerator<Parameter> GetEnumerator() { return order.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return order.GetEnumerator(); }
    }
}
