// Stand-in for Autodesk.Revit.DB.Connector: a connection point of an element, joined to others (AllRefs).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Connector
    {
        internal List<Connector> refs = new List<Connector>();

        internal Connector(Element owner) { Owner = owner; }

        public Element Owner { get; }
        public bool IsConnected { get { return refs.Count > 0; } }
        public XYZ Origin { get { return (Owner.Location as LocationPoint)?.Point ?? XYZ.Zero; } }

        public ConnectorSet AllRefs
        {
            get { var set = new ConnectorSet(); foreach (var c in refs) set.Insert(c); return set; }
        }

        public bool IsConnectedTo(Connector other) { return refs.Exists(c => c.Owner.Id == other.Owner.Id); }
    }
}
