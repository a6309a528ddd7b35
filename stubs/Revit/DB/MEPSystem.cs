// Stand-in for Autodesk.Revit.DB.MEPSystem: a system joining elements (members) and, optionally, the equipment feeding them.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public class MEPSystem : Element
    {
        internal readonly List<ElementId> memberIds = new List<ElementId>();
        internal ElementId baseEquipmentId = ElementId.InvalidElementId;

        protected internal MEPSystem() { }

        public FamilyInstance BaseEquipment { get { return Document?.GetElement(baseEquipmentId) as FamilyInstance; } }
        public bool IsEmpty { get { return memberIds.Count == 0; } }

        public ElementSet Elements
        {
            get { var set = new ElementSet(); foreach (var id in memberIds) { var e = Document?.GetElement(id); if (e != null) set.Insert(e); } return set; }
        }

        // One connector for the system, joined to one connector of each member and of the equipment.
        public ConnectorManager ConnectorManager
        {
            get
            {
                var own = new Connector(this);
                foreach (var id in memberIds.Concat(new[] { baseEquipmentId }))
                {
                    var e = Document?.GetElement(id);
                    if (e != null) own.refs.Add(new Connector(e) { refs = { own } });
                }
                return new ConnectorManager(this, new[] { own });
            }
        }

        internal override void WriteExtra(JObject item)
        {
            item["memberIds"] = new JArray(memberIds.Select(i => (object)i.Value).ToArray());
            if (baseEquipmentId != ElementId.InvalidElementId) item["baseEquipmentId"] = baseEquipmentId.Value;
        }

        internal override void ReadExtra(JObject item)
        {
            foreach (var t in item["memberIds"] as JArray ?? new JArray()) memberIds.Add(new ElementId((long)t));
            if (item["baseEquipmentId"] != null) baseEquipmentId = new ElementId((long)item["baseEquipmentId"]);
        }
    }
}
