// Stand-in for Autodesk.Revit.DB.FilterRule: a test of one parameter's value, made by ParameterFilterRuleFactory.
using System;

namespace Autodesk.Revit.DB
{
    public class FilterRule
    {
        private readonly Func<Element, bool> test;

        internal FilterRule(Func<Element, bool> test) { this.test = test; }

        public bool ElementPasses(Element element) { return element != null && test(element); }
    }
}
