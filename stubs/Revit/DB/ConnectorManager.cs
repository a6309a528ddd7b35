// Stand-in for Autodesk.Revit.DB.ConnectorManager: the connectors of an element or system.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ConnectorManager
    {
        private readonly List<Connector> connectors;

        internal ConnectorManager(Element owner, IEnumerable<Connector> connectors)
        {
            Owner = owner;
            this.connectors = new List<Connector>(connectors);
        }

        public Element Owner { get; }

        public ConnectorSet Connectors
        {
            get { var set = new ConnectorSet(); foreach (var c in connectors) set.Insert(c); return set; }
        }
    }
}
