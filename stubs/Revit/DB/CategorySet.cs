// Stand-in for Autodesk.Revit.DB.CategorySet.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> items = new List<Category>();

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(Category item) { return items.Contains(item); }
        public bool Insert(Category item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Erase(Category item) { return items.Remove(item); }
        public IEnumerator<Category> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
