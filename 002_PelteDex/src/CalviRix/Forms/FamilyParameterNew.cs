/*
 * Holds the settings of one family parameter as plain get/set properties over private fields, with
 * no validation, side effects or change notification, so callers may set and read them in any
 * order. The backing fields are hidden from the debugger's variable view, so a debugger shows only
 * the public properties. Files is a BindingList, so bound UI controls see items added or removed,
 * but replacing the whole list through its setter raises no event.
 */
using System.ComponentModel;
using System.Diagnostics;
using Autodesk.Revit.DB;
using CalviRix.Class.Enums;

namespace CalviRix.Forms
{
    public class FamilyParameterNew
    {
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isShared;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string guid;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId id;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string definitionName;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ForgeTypeId definitionParameterGroup = new ForgeTypeId();
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SpecTypeEnum type;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ForgeTypeId definitionUnitType;
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingList<string> files = new BindingList<string>();
        public bool IsShared
        {
          get
          {
            return isShared;
          }
          set
          {
            isShared = value;
          }
        }

        /// <summary>
        /// Stored as a plain string; nothing checks that it is a valid GUID, and it may be null.
        /// </summary>
        public string GUID
        {
          get
          {
            return guid;
          }
          set
          {
            guid = value;
          }
        }

        public ElementId Id
        {
          get
          {
            return id;
          }
          set
          {
            id = value;
          }
        }

        public string DefinitionName
        {
          get
          {
            return definitionName;
          }
          set
          {
            definitionName = value;
          }
        }

        public ForgeTypeId DefinitionParameterGroup
        {
          get
          {
            return definitionParameterGroup;
          }
          set
          {
            definitionParameterGroup = value;
          }
        }

        public SpecTypeEnum Type
        {
          get
          {
            return type;
          }
          set
          {
            type = value;
          }
        }

        public ForgeTypeId DefinitionUnitType
        {
          get
          {
            return definitionUnitType;
          }
          set
          {
            definitionUnitType = value;
          }
        }

        public BindingList<string> Files
        {
          get
          {
            return files;
          }
          set
          {
            files = value;
          }
        }
    }
}
