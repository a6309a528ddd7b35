/*
 * Plain settings object for a family update, each property simply reading and writing its own
 * field, so a new instance starts with empty strings, false flags and an empty association list
 * rather than nulls.
 */
using System.ComponentModel;

namespace CalviRix.Forms
{
    public class FamilyUpdaterConfiguration
    {
        private string _FamilyPath = string.Empty;
        private string _sourceFile = string.Empty;
        private string _targetFamily = string.Empty;
        private bool _SpecifyName = false;
        private bool _CleanupFiles = false;
        /// <summary>
        /// A BindingList reports item additions and removals to bound controls, but the class
        /// raises no property-change event, so swapping in a new list through the setter is not
        /// announced.
        /// </summary>
        private BindingList<AssociateParameter> _associateParameters = new BindingList<AssociateParameter>();

        public string FamilyPath
        {
            get { return _FamilyPath; }
            set { _FamilyPath = value; }
        }

        public string SourceFile
        {
            get { return _sourceFile; }
            set { _sourceFile = value; }
        }

        public string TargetFamily
        {
            get { return _targetFamily; }
            set { _targetFamily = value; }
        }

        public bool SpecifyName
        {
            get { return _SpecifyName; }
            set { _SpecifyName = value; }
        }

        public bool CleanupFiles
        {
            get { return _CleanupFiles; }
            set { _CleanupFiles = value; }
        }

        public BindingList<AssociateParameter> AssociateParameters
        {
            get { return _associateParameters; }
            set { _associateParameters = value; }
        }
    }
}
