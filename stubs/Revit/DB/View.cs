// Stand-in for Autodesk.Revit.DB.View: a view of the model; it keeps the set of elements hidden in it.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        internal readonly HashSet<ElementId> hiddenIds = new HashSet<ElementId>();

        protected internal View() { }

        public ViewType ViewType { get; internal set; }
        public bool IsTemplate { get; internal set; }
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public Level GenLevel { get { return Document?.GetElement(LevelId) as Level; } }
        public int Scale { get; set; } = 100;
        public bool CanBePrinted { get { return !IsTemplate && ViewType != ViewType.ProjectBrowser && ViewType != ViewType.SystemBrowser && ViewType != ViewType.Internal; } }
        public bool AreAnnotationCategoriesHidden { get; set; }

        public bool IsElementVisibleInView(ElementId elementId)
        {
            var e = Document?.GetElement(elementId);
            return e != null && !hiddenIds.Contains(elementId) && (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == Id);
        }

        public void HideElements(ICollection<ElementId> elementIdSet)
        {
            foreach (var id in elementIdSet) hiddenIds.Add(id);
            Touch(false);
        }

        public void UnhideElements(ICollection<ElementId> elementIdSet)
        {
            foreach (var id in elementIdSet) hiddenIds.Remove(id);
            Touch(false);
        }

        public bool IsHidden(ElementId id) { return hiddenIds.Contains(id); }
    }
}
