// Stand-in for Autodesk.Revit.UI.Selection.Selection: the elements selected in a document, i.e. the
// selection saved in the model file (Document.SelectedElementIds). The Pick methods answer with it.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public class Selection : IDisposable
    {
        private readonly Document document;

        internal Selection(Document document)
        {
            this.document = document;
        }

        public bool IsValidObject { get { return document.IsValidObject; } }

        public ICollection<ElementId> GetElementIds()
        {
            return document.SelectedElementIds.Where(id => document.GetElement(id) != null).ToList();
        }

        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            if (elementIds == null) throw new ArgumentNullException(nameof(elementIds));
            document.SelectedElementIds = elementIds.Distinct().ToList();
        }

        // The user "picks" the selected elements, in the order saved, skipping those the filter refuses.
        private IEnumerable<Reference> Picks(ObjectType objectType, ISelectionFilter filter)
        {
            if (objectType == ObjectType.Nothing) yield break;
            foreach (var e in GetElementIds().Select(document.GetElement))
            {
                if (filter != null && !filter.AllowElement(e)) continue;
                var point = (e.Location as LocationPoint)?.Point;
                var reference = objectType == ObjectType.PointOnElement && point != null ? new Reference(e.Id, point) : new Reference(e);
                if (filter != null && objectType != ObjectType.Element && !filter.AllowReference(reference, point)) continue;
                yield return reference;
            }
        }

        public Reference PickObject(ObjectType objectType) { return PickObject(objectType, null, null); }
        public Reference PickObject(ObjectType objectType, string statusPrompt) { return PickObject(objectType, null, statusPrompt); }
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) { return PickObject(objectType, selectionFilter, null); }

        /// <summary>Answers the first selected element the filter accepts; with none the user cancels (OperationCanceledException).</summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            var pick = Picks(objectType, selectionFilter).FirstOrDefault();
            if (pick == null) throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return pick;
        }

        public IList<Reference> PickObjects(ObjectType objectType) { return PickObjects(objectType, null, null); }
        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt) { return PickObjects(objectType, null, statusPrompt); }
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter) { return PickObjects(objectType, selectionFilter, null); }

        /// <summary>Answers every selected element the filter accepts (the user presses Finish; empty when none).</summary>
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            return Picks(objectType, selectionFilter).ToList();
        }

        public void Dispose() { }
    }
}
