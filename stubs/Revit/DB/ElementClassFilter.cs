// Stand-in for Autodesk.Revit.DB.ElementClassFilter: passes elements of a class (or its subclasses).
using System;

namespace Autodesk.Revit.DB
{
    public class ElementClassFilter : ElementQuickFilter
    {
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) : base(inverted) { ElementType = type ?? throw new ArgumentNullException(nameof(type)); }

        public Type ElementType { get; }

        internal override bool Matches(Element element) { return ElementType.IsInstanceOfType(element); }
    }
}
