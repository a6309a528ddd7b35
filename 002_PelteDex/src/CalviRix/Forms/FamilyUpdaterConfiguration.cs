/*
 * Holds the options for one family update run as plain get/set properties over private fields,
 * with no validation or change notification. Each text field starts as an empty string and each
 * flag as false, so a fresh instance reads as blank settings rather than nulls.
 * AssociateParameters is a BindingList, so bound controls track items added or removed, but
 * assigning a new list raises no event.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace CalviRix.Forms
{
    public class FamilyUpdaterConfiguration
    {
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string familyPath = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sourceFile = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string targetFamily = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool specifyName = false;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool cleanupFiles = false;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingList<AssociateParameter> associateParameters = new BindingList<AssociateParameter>();
        /// <summary>
        /// No setter here checks its value, so null can replace the empty-string defaults and
        /// readers should not count on them staying non-null.
        /// </summary>
        public string FamilyPath
        {
          get
          {
            return familyPath;
          }
          set
          {
            familyPath = value;
          }
        }

        public string SourceFile
        {
          get
          {
            return sourceFile;
          }
          set
          {
            sourceFile = value;
          }
        }

        public string TargetFamily
        {
          get
          {
            return targetFamily;
          }
          set
          {
            targetFamily = value;
          }
        }

        public bool SpecifyName
        {
          get
          {
            return specifyName;
          }
          set
          {
            specifyName = value;
          }
        }

        public bool CleanupFiles
        {
          get
          {
            return cleanupFiles;
          }
          set
          {
            cleanupFiles = value;
          }
        }

        public BindingList<AssociateParameter> AssociateParameters
        {
          get
          {
            return associateParameters;
          }
          set
          {
            associateParameters = value;
          }
        }
    }
}
