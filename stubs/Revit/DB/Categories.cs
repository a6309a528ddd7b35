// Stand-in for Autodesk.Revit.DB.Categories: the document's categories (the built-in ones the stand-in knows).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Categories : IEnumerable<Category>
    {
        private readonly List<Category> items;

        internal Categories()
        {
            items = Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Where(c => c != BuiltInCategory.INVALID).Distinct().Select(c => new Category(c)).ToList();
        }

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(string name) { return get_Item(name) != null; }
        public Category get_Item(BuiltInCategory category) { return items.FirstOrDefault(c => c.BuiltInCategory == category); }
        public Category get_Item(string name) { return items.FirstOrDefault(c => c.Name == name); }
        public IEnumerator<Category> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
