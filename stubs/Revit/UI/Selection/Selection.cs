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

        public void Dispose() { }
    }
}
