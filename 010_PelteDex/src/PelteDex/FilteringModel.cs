using DevExpress.Utils.Filtering;
using System.ComponentModel.DataAnnotations;

namespace PelteDex
{
    /// <summary>
    /// Model for the product filter UI. The attributes set the DevExpress editor, group and order
    /// for each field.
    /// </summary>
    public class FilteringModel
    {
        /// <summary>
        /// Single-choice token box with a "Not specified" select-all entry. Both the value and the
        /// display text come from the member named value.
        /// </summary>
        [Display(GroupName = "SERIES", Order = 2)]
        [FilterLookup(
            EditorType = LookupUIEditorType.TokenBox,
            SelectionMode = ValueSelectionMode.Single,
            SelectAllName = "Not specified",
            UseSelectAll = true,
            ValueMember = "value",
            DisplayMember = "value")]
        public string Series { get; set; }

        [Display(Name = "Category", GroupName = "PRODUCT CHARACTERISTICS", Order = 1)]
        [FilterLookup(
            EditorType = LookupUIEditorType.TokenBox,
            SelectionMode = ValueSelectionMode.Single,
            SelectAllName = "Not specified",
            UseSelectAll = true,
            ValueMember = "value",
            DisplayMember = "value")]
        public string Category { get; set; }

        /// <summary>
        /// This boolean choice starts as false.
        /// </summary>
        [Display(Name = "Show Discontinued", GroupName = "PRODUCT CHARACTERISTICS")]
        [FilterBooleanChoice(false)]
        public bool Discontinued { get; set; }
    }

#if false // repeats the built GenericItem (002 GenericItem.cs)
    public class GenericItem
    {
        public string value;
        public override string ToString()
        {
            return value;
        }
    }
#endif
}
