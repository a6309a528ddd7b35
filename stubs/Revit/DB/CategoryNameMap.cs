// Stand-in for Autodesk.Revit.DB.CategoryNameMap: subcategories by name (the in-memory categories have none).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CategoryNameMap : IEnumerable<Category>
    {
        private readonly Dictionary<string, Category> items = new Dictionary<string, Category>();

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(string key) { return items.ContainsKey(key); }
        public Category get_Item(string key) { Category c; return items.TryGetValue(key, out c) ? c : null; }
        public IEnumerator<Category> GetEnumerator() { return items.Values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
