// Stand-in for DevExpress.Utils.Filtering.FilterBooleanChoiceAttribute: marks a boolean model property of a filtering UI
// as a choice, with the value it starts with.
using System;

namespace DevExpress.Utils.Filtering
{
    [AttributeUsage(AttributeTargets.Property)]
    public class FilterBooleanChoiceAttribute : Attribute
    {
        public FilterBooleanChoiceAttribute(bool defaultValue) { DefaultValue = defaultValue; }
        public bool DefaultValue { get; }
    }
}
