// Stand-in for Autodesk.Revit.DB.ElementMulticlassFilter: passes elements of any of several classes (or their subclasses).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementMulticlassFilter : ElementQuickFilter
    {
        private readonly List<Type> types;

        public ElementMulticlassFilter(IList<Type> typeList) : this(typeList, false) { }
        public ElementMulticlassFilter(IList<Type> typeList, bool inverted) : base(inverted) { types = typeList?.ToList() ?? throw new ArgumentNullException(nameof(typeList)); }

        internal override bool Matches(Element element) { return types.Any(t => t.IsInstanceOfType(element)); }
    }
}
