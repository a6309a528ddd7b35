// Stand-in for DevExpress.Utils.Filtering.FilterLookupAttribute: marks a model property of a filtering UI as a lookup
// (which editor, single or multiple choice, the select-all entry, the value and display members of its items).
using System;

namespace DevExpress.Utils.Filtering
{
    [AttributeUsage(AttributeTargets.Property)]
    public class FilterLookupAttribute : Attribute
    {
        public LookupUIEditorType EditorType { get; set; }
        public ValueSelectionMode SelectionMode { get; set; }
        public string SelectAllName { get; set; }
        public bool UseSelectAll { get; set; }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
    }
}
