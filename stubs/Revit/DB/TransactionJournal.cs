// Part of the stand-in for Autodesk.Revit.DB (not a host type): the record of element additions,
// changes and deletions made while a transaction is open, used for RollBack and for updaters.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal sealed class TransactionJournal
    {
        internal enum EntryKind { Added, Modified, Geometry, Deleted }

        internal sealed class Entry
        {
            public EntryKind Kind;
            public Element Element;
            public ElementId Id;
        }

        private readonly Document document;
        internal readonly List<Entry> Entries = new List<Entry>();

        internal TransactionJournal(Document document) { this.document = document; }

        internal void Added(Element e) { Entries.Add(new Entry { Kind = EntryKind.Added, Element = e, Id = e.Id }); }
        internal void Modified(Element e, bool geometry) { Entries.Add(new Entry { Kind = geometry ? EntryKind.Geometry : EntryKind.Modified, Element = e, Id = e.Id }); }
        internal void Deleted(Element e) { Entries.Add(new Entry { Kind = EntryKind.Deleted, Element = e, Id = e.Id }); }

        // Undoes the additions and deletions recorded after the given mark (values set are kept).
        internal void RollBackTo(int mark)
        {
            for (int i = Entries.Count - 1; i >= mark; i--)
            {
                var entry = Entries[i];
                Entries.RemoveAt(i);
                if (entry.Kind == EntryKind.Added && !entry.Element.deleted)
                {
                    var saved = document.OpenTransaction;
                    document.OpenTransaction = null;
                    document.RemoveElement(entry.Element);
                    document.OpenTransaction = saved;
                }
                else if (entry.Kind == EntryKind.Deleted && entry.Element.deleted)
                {
                    entry.Element.Id = entry.Id;
                    document.AddElementQuietly(entry.Element);
                }
            }
        }

        // Net change since the mark: ids added (and still there), changed (not added), deleted (not added).
        internal void Summarize(int mark, out List<Element> added, out List<Element> modified, out List<Element> geometry, out List<Element> deleted)
        {
            var addedSet = new Dictionary<long, Element>();
            var deletedSet = new Dictionary<long, Element>();
            var modifiedSet = new Dictionary<long, Element>();
            var geometrySet = new Dictionary<long, Element>();
            foreach (var entry in Entries.Skip(mark))
            {
                long id = entry.Id.Value;
                switch (entry.Kind)
                {
                    case EntryKind.Added: addedSet[id] = entry.Element; break;
                    case EntryKind.Deleted:
                        if (!addedSet.Remove(id)) deletedSet[id] = entry.Element;
                        modifiedSet.Remove(id); geometrySet.Remove(id);
                        break;
                    case EntryKind.Geometry:
                        if (!addedSet.ContainsKey(id)) { geometrySet[id] = entry.Element; modifiedSet[id] = entry.Element; }
                        break;
                    default:
                        if (!addedSet.ContainsKey(id)) modifiedSet[id] = entry.Element;
                        break;
                }
            }
            added = addedSet.Values.ToList();
            modified = modifiedSet.Values.ToList();
            geometry = geometrySet.Values.ToList();
            deleted = deletedSet.Values.ToList();
        }
    }
}
