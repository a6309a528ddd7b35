// Stand-in for Autodesk.Revit.DB.ElementParameterFilter: passes elements meeting all of its parameter rules.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementParameterFilter : ElementSlowFilter
    {
        private readonly List<FilterRule> rules;

        public ElementParameterFilter(FilterRule rule) : this(rule, false) { }
        public ElementParameterFilter(FilterRule rule, bool inverted) : base(inverted) { rules = new List<FilterRule> { rule }; }
        public ElementParameterFilter(IList<FilterRule> rules) : this(rules, false) { }
        public ElementParameterFilter(IList<FilterRule> rules, bool inverted) : base(inverted) { this.rules = rules.ToList(); }

        internal override bool Matches(Element element) { return rules.All(r => r.ElementPasses(element)); }
    }
}
