/*
 * Carries updater settings as mutable properties: three strings that start empty, two flags that
 * start false, and an initially empty list of AssociateParameter entries.
 */
using System.ComponentModel;

namespace CalviRix.Forms
{
    public class FamilyUpdaterConfiguration
    {
        public string FamilyPath
        {
            get;
            set;
        } = string.Empty;

        public string SourceFile
        {
            get;
            set;
        } = string.Empty;

        public string TargetFamily
        {
            get;
            set;
        } = string.Empty;

        public bool SpecifyName
        {
            get;
            set;
        } = false;

        public bool CleanupFiles
        {
            get;
            set;
        } = false;

        /// <summary>
        /// BindingList notifies bound controls of additions and removals, but assigning a new list
        /// through the setter raises no event.
        /// </summary>
        public BindingList<AssociateParameter> AssociateParameters
        {
            get;
            set;
        } = new BindingList<AssociateParameter>();
    }
}
