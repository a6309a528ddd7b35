// Stand-in for Autodesk.Revit.DB.FilteredElementCollector: filters the elements of an in-memory
// document (optionally those visible in a view, or among given ids) and enumerates the result.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private readonly Document document;
        private readonly ElementId viewId;
        private readonly HashSet<ElementId> among;
        private readonly List<ElementFilter> filters = new List<ElementFilter>();

        public FilteredElementCollector(Document document)
        {
            this.document = document ?? throw new ArgumentNullException(nameof(document));
        }

        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            if (!(document.GetElement(viewId) is View view)) throw new Autodesk.Revit.Exceptions.ArgumentException("viewId is not a view.");
            if (view.IsTemplate) throw new Autodesk.Revit.Exceptions.ArgumentException("viewId is a view template.");
            this.viewId = viewId;
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) : this(document)
        {
            among = new HashSet<ElementId>(elementIds ?? throw new ArgumentNullException(nameof(elementIds)));
        }

        public bool IsValidObject { get { return document.IsValidObject; } }

        public FilteredElementCollector WherePasses(ElementFilter filter) { filters.Add(filter ?? throw new ArgumentNullException(nameof(filter))); return this; }
        public FilteredElementCollector OfClass(Type type) { return WherePasses(new ElementClassFilter(type)); }
        public FilteredElementCollector OfCategory(BuiltInCategory category) { return WherePasses(new ElementCategoryFilter(category)); }
        public FilteredElementCollector OfCategoryId(ElementId categoryId) { return WherePasses(new ElementCategoryFilter(categoryId)); }
        public FilteredElementCollector WhereElementIsElementType() { return WherePasses(new ElementIsElementTypeFilter(false)); }
        public FilteredElementCollector WhereElementIsNotElementType() { return WherePasses(new ElementIsElementTypeFilter(true)); }
        public FilteredElementCollector WhereElementIsViewIndependent() { return WherePasses(new PredicateFilter(e => e.OwnerViewId == ElementId.InvalidElementId)); }

        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude)
        {
            var excluded = new HashSet<ElementId>(idsToExclude);
            return WherePasses(new PredicateFilter(e => !excluded.Contains(e.Id)));
        }

        public FilteredElementCollector IntersectWith(FilteredElementCollector other)
        {
            var ids = new HashSet<ElementId>(other.ToElementIds());
            return WherePasses(new PredicateFilter(e => ids.Contains(e.Id)));
        }

        public FilteredElementCollector UnionWith(FilteredElementCollector other)
        {
            var mine = ToElementIds();
            var ids = new HashSet<ElementId>(mine.Concat(other.ToElementIds()));
            filters.Clear();
            return WherePasses(new PredicateFilter(e => ids.Contains(e.Id)));
        }

        public IList<Element> ToElements() { return Matching().ToList(); }
        public ICollection<ElementId> ToElementIds() { return Matching().Select(e => e.Id).ToList(); }
        public Element FirstElement() { return Matching().FirstOrDefault(); }
        public ElementId FirstElementId() { return Matching().FirstOrDefault()?.Id ?? ElementId.InvalidElementId; }
        public int GetElementCount() { return Matching().Count(); }
        public FilteredElementIterator GetElementIterator() { return new FilteredElementIterator(Matching().ToList()); }

        public IEnumerator<Element> GetEnumerator() { return Matching().ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }

        private IEnumerable<Element> Matching()
        {
            View view = viewId == null ? null : document.GetElement(viewId) as View;
            foreach (var e in document.AllElements.ToList())
            {
                if (among != null && !among.Contains(e.Id)) continue;
                if (view != null && (e is ElementType || e is View || e is Family || !view.IsElementVisibleInView(e.Id))) continue;
                if (filters.All(f => f.PassesFilter(e))) yield return e;
            }
        }

        // A filter given by a predicate, for the collector's own narrowing steps.
        private sealed class PredicateFilter : ElementFilter
        {
            private readonly Func<Element, bool> predicate;
            internal PredicateFilter(Func<Element, bool> predicate) : base(false) { this.predicate = predicate; }
            internal override bool Matches(Element element) { return predicate(element); }
        }
    }
}
