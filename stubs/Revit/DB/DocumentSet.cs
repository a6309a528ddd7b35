// Stand-in for Autodesk.Revit.DB.DocumentSet: a set of documents.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DocumentSet : IEnumerable<Document>
    {
        private readonly List<Document> items = new List<Document>();

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Contains(Document item) { return items.Contains(item); }
        public bool Insert(Document item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Erase(Document item) { return items.Remove(item); }
        public IEnumerator<Document> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
