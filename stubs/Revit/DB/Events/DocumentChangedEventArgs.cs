// Stand-in for Autodesk.Revit.DB.Events.DocumentChangedEventArgs: raised after a transaction is committed.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentChangedEventArgs : RevitAPIEventArgs
    {
        private readonly List<ElementId> added, modified, deleted;
        private readonly List<string> transactionNames;

        internal DocumentChangedEventArgs(Document document, IEnumerable<ElementId> added, IEnumerable<ElementId> modified, IEnumerable<ElementId> deleted, string transactionName)
        {
            this.document = document;
            this.added = added.ToList();
            this.modified = modified.ToList();
            this.deleted = deleted.ToList();
            transactionNames = new List<string> { transactionName ?? string.Empty };
        }

        private readonly Document document;

        public Document GetDocument() { return document; }
        public ICollection<ElementId> GetAddedElementIds() { return added.ToList(); }
        public ICollection<ElementId> GetModifiedElementIds() { return modified.ToList(); }
        public ICollection<ElementId> GetDeletedElementIds() { return deleted.ToList(); }
        public IList<string> GetTransactionNames() { return transactionNames.ToList(); }
    }
}
