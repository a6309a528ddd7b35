// Stand-in for Autodesk.Revit.DB.MEPModel: the MEP side of a family instance (its electrical systems).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.DB
{
    public class MEPModel
    {
        private readonly FamilyInstance owner;

        internal MEPModel(FamilyInstance owner) { this.owner = owner; }

        // The circuits this element is a member of.
        public ISet<ElectricalSystem> GetElectricalSystems()
        {
            return new HashSet<ElectricalSystem>(owner.Document.AllElements.OfType<ElectricalSystem>().Where(s => s.memberIds.Contains(owner.Id)));
        }

        // The circuits this element feeds (as their panel).
        public ISet<ElectricalSystem> GetAssignedElectricalSystems()
        {
            return new HashSet<ElectricalSystem>(owner.Document.AllElements.OfType<ElectricalSystem>().Where(s => s.baseEquipmentId == owner.Id));
        }

        public ConnectorManager ConnectorManager
        {
            get
            {
                var own = new Connector(owner);
                foreach (var s in GetElectricalSystems().Concat(GetAssignedElectricalSystems()))
                    own.refs.Add(new Connector(s));
                return new ConnectorManager(owner, new[] { own });
            }
        }
    }
}
