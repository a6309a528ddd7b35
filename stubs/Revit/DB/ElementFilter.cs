// Stand-in for Autodesk.Revit.DB.ElementFilter: a test applied to elements of the in-memory model.
using System;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter : IDisposable
    {
        internal ElementFilter(bool inverted) { Inverted = inverted; }

        public bool Inverted { get; }
        public bool IsValidObject { get { return true; } }

        public bool PassesFilter(Element element) { return element != null && Matches(element) != Inverted; }

        public bool PassesFilter(Document document, ElementId elementId) { return PassesFilter(document?.GetElement(elementId)); }

        // The test itself, before inversion.
        internal abstract bool Matches(Element element);

        public void Dispose() { }
    }
}
