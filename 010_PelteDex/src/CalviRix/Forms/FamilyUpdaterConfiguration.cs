/*
 * Holds one family update's settings as plain properties, defaulting text to empty strings and
 * flags to false.
 */
using System.ComponentModel;

namespace CalviRix.Forms
{
    public class FamilyUpdaterConfiguration
    {
        #region Core Values
        public string FamilyPath { get; set; } = string.Empty;
        public string SourceFile { get; set; } = string.Empty;
        public string TargetFamily { get; set; } = string.Empty;
        public bool SpecifyName { get; set; } = false;
        public bool CleanupFiles { get; set; } = false;
        /// <summary>
        /// Starts as an empty, bindable list ready for entries.
        /// </summary>
        public BindingList<AssociateParameter> AssociateParameters { get; set; } = new BindingList<AssociateParameter>();

        #endregion
    }
}
