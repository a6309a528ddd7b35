// Stand-in for Autodesk.Revit.DB.Electrical.ElectricalSystem: a circuit of devices, optionally fed by a panel.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB.Electrical
{
    public class ElectricalSystem : MEPSystem
    {
        protected internal ElectricalSystem() { }

        public ElectricalSystemType SystemType { get; internal set; }
        public string PanelName { get { return BaseEquipment?.Name ?? string.Empty; } }

        public static ElectricalSystem Create(Document document, IList<ElementId> electricalComponents, ElectricalSystemType electricalSystemType)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            if (electricalComponents == null || electricalComponents.Count == 0 || electricalComponents.Any(id => document.GetElement(id) == null))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The components must be elements of the document.");
            var system = new ElectricalSystem { SystemType = electricalSystemType };
            system.memberIds.AddRange(electricalComponents);
            system.Name = "Circuit";
            return document.AddElement(system);
        }

        public void SelectPanel(FamilyInstance panel)
        {
            if (panel == null || panel.Document != Document) throw new Autodesk.Revit.Exceptions.ArgumentException("The panel is not in this document.");
            if (memberIds.Contains(panel.Id)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A circuit cannot be fed by one of its own members.");
            baseEquipmentId = panel.Id;
            Touch(false);
        }

        public void DisconnectPanel() { baseEquipmentId = ElementId.InvalidElementId; Touch(false); }

        public bool AddToCircuit(ElementSet components)
        {
            foreach (var e in components) if (!memberIds.Contains(e.Id)) memberIds.Add(e.Id);
            Touch(false);
            return true;
        }

        public void RemoveFromCircuit(ElementSet components)
        {
            foreach (var e in components) memberIds.Remove(e.Id);
            Touch(false);
        }

        internal override void WriteExtra(JObject item)
        {
            base.WriteExtra(item);
            item["systemType"] = SystemType.ToString();
        }

        internal override void ReadExtra(JObject item)
        {
            base.ReadExtra(item);
            ElectricalSystemType t;
            if (System.Enum.TryParse((string)item["systemType"], out t)) SystemType = t;
        }
    }
}
