// Stand-in for Autodesk.Revit.DB.ConnectorSet.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ConnectorSet : IEnumerable<Connector>
    {
        private readonly List<Connector> items = new List<Connector>();

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Insert(Connector item) { if (items.Contains(item)) return false; items.Add(item); return true; }
        public bool Contains(Connector item) { return items.Contains(item); }
        public IEnumerator<Connector> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
