// Stand-in for Autodesk.Revit.DB.UpdaterRegistry: registered updaters and their triggers. When the
// outermost transaction commits, each enabled updater whose trigger (filter + change type) matches an
// element added, changed (geometry: moved/rotated; parameter/any: any change) or deleted in it is
// executed, in ChangePriority order, before the transaction ends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class UpdaterRegistry
    {
        private sealed class Registration
        {
            public IUpdater Updater;
            public Document Document;
            public bool IsOptional;
            public bool Enabled = true;
            public readonly List<KeyValuePair<ElementFilter, ChangeType>> Triggers = new List<KeyValuePair<ElementFilter, ChangeType>>();
        }

        private static readonly Dictionary<UpdaterId, Registration> registrations = new Dictionary<UpdaterId, Registration>();

        public static void RegisterUpdater(IUpdater updater) { RegisterUpdater(updater, null, false); }
        public static void RegisterUpdater(IUpdater updater, bool isOptional) { RegisterUpdater(updater, null, isOptional); }
        public static void RegisterUpdater(IUpdater updater, Document document) { RegisterUpdater(updater, document, false); }

        public static void RegisterUpdater(IUpdater updater, Document document, bool isOptional)
        {
            if (updater == null) throw new ArgumentNullException(nameof(updater));
            var id = updater.GetUpdaterId();
            if (registrations.ContainsKey(id)) throw new Autodesk.Revit.Exceptions.ArgumentException("The updater is already registered.");
            registrations[id] = new Registration { Updater = updater, Document = document, IsOptional = isOptional };
        }

        public static bool IsUpdaterRegistered(UpdaterId id) { return id != null && registrations.ContainsKey(id); }
        public static bool IsUpdaterRegistered(UpdaterId id, Document document) { return IsUpdaterRegistered(id); }

        public static void UnregisterUpdater(UpdaterId id) { Get(id); registrations.Remove(id); }
        public static void UnregisterUpdater(UpdaterId id, Document document) { UnregisterUpdater(id); }

        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change)
        {
            Get(id).Triggers.Add(new KeyValuePair<ElementFilter, ChangeType>(filter, change));
        }

        public static void AddTrigger(UpdaterId id, Document document, ElementFilter filter, ChangeType change) { AddTrigger(id, filter, change); }

        public static void AddTrigger(UpdaterId id, ICollection<ElementId> elements, ChangeType change)
        {
            var ids = new HashSet<ElementId>(elements);
            AddTrigger(id, new ElementIdSetFilter(ids), change);
        }

        public static void RemoveAllTriggers(UpdaterId id) { Get(id).Triggers.Clear(); }
        public static void EnableUpdater(UpdaterId id) { Get(id).Enabled = true; }
        public static void DisableUpdater(UpdaterId id) { Get(id).Enabled = false; }
        public static bool IsUpdaterEnabled(UpdaterId id) { return Get(id).Enabled; }
        public static bool IsUpdaterOptional(UpdaterId id) { return Get(id).IsOptional; }

        private static Registration Get(UpdaterId id)
        {
            Registration r;
            if (id == null || !registrations.TryGetValue(id, out r)) throw new Autodesk.Revit.Exceptions.ArgumentException("The updater is not registered.");
            return r;
        }

        // Called by Transaction.Commit of the outermost transaction.
        internal static void RunUpdaters(Document document, TransactionJournal journal)
        {
            if (registrations.Count == 0) return;
            List<Element> added, modified, geometry, deleted;
            journal.Summarize(0, out added, out modified, out geometry, out deleted);
            if (added.Count + modified.Count + deleted.Count == 0) return;
            foreach (var r in registrations.Values.Where(x => x.Enabled && (x.Document == null || x.Document == document)).OrderBy(x => x.Updater.GetChangePriority()).ToList())
            {
                var a = new List<Element>(); var m = new List<Element>(); var g = new List<Element>(); var d = new List<Element>();
                foreach (var trigger in r.Triggers)
                {
                    switch (trigger.Value.ChangeKind)
                    {
                        case ChangeType.Kind.Addition: a.AddRange(added.Where(trigger.Key.PassesFilter)); break;
                        case ChangeType.Kind.Deletion: d.AddRange(deleted.Where(trigger.Key.PassesFilter)); break;
                        case ChangeType.Kind.Geometry: var moved = geometry.Where(trigger.Key.PassesFilter).ToList(); m.AddRange(moved); g.AddRange(moved); break;
                        case ChangeType.Kind.Parameter: m.AddRange(modified.Where(trigger.Key.PassesFilter)); break;
                        default:
                            a.AddRange(added.Where(trigger.Key.PassesFilter));
                            m.AddRange(modified.Where(trigger.Key.PassesFilter));
                            d.AddRange(deleted.Where(trigger.Key.PassesFilter));
                            break;
                    }
                }
                if (a.Count + m.Count + d.Count == 0) continue;
                r.Updater.Execute(new UpdaterData(document, a.Distinct(), m.Distinct(), g.Distinct(), d.Distinct()));
            }
        }

        private sealed class ElementIdSetFilter : ElementFilter
        {
            private readonly HashSet<ElementId> ids;
            internal ElementIdSetFilter(HashSet<ElementId> ids) : base(false) { this.ids = ids; }
            internal override bool Matches(Element element) { return ids.Contains(element.Id); }
        }
    }
}
