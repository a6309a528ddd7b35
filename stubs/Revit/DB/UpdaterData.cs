// Stand-in for Autodesk.Revit.DB.UpdaterData: what an updater is told about the transaction's changes.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class UpdaterData
    {
        private readonly Document document;
        private readonly List<ElementId> added, modified, deleted;
        private readonly List<Element> modifiedElements;
        private readonly HashSet<ElementId> geometryChanged;

        internal UpdaterData(Document document, IEnumerable<Element> added, IEnumerable<Element> modified, IEnumerable<Element> geometryChanged, IEnumerable<Element> deleted)
        {
            this.document = document;
            this.added = added.Select(e => e.Id).ToList();
            modifiedElements = modified.ToList();
            this.modified = modifiedElements.Select(e => e.Id).ToList();
            this.geometryChanged = new HashSet<ElementId>(geometryChanged.Select(e => e.Id));
            this.deleted = deleted.Select(e => e.Id).ToList();
        }

        public Document GetDocument() { return document; }
        public ICollection<ElementId> GetAddedElementIds() { return added.ToList(); }
        public ICollection<ElementId> GetModifiedElementIds() { return modified.ToList(); }
        public ICollection<ElementId> GetDeletedElementIds() { return deleted.ToList(); }

        public bool IsChangeTriggered(ElementId id, ChangeType type)
        {
            switch (type.ChangeKind)
            {
                case ChangeType.Kind.Addition: return added.Contains(id);
                case ChangeType.Kind.Deletion: return deleted.Contains(id);
                case ChangeType.Kind.Geometry: return geometryChanged.Contains(id);
                default: return modified.Contains(id) || added.Contains(id) || deleted.Contains(id);
            }
        }
    }
}
