/*
 * Holds one family parameter's description as plain mutable properties: shared flag, GUID text,
 * element id, definition name, parameter group, spec type, unit type, and a list of file names.
 */
using Autodesk.Revit.DB;
using CalviRix.Class.Enums;
using System.ComponentModel;

namespace CalviRix.Forms
{
    public class FamilyParameterNew
    {
        public bool IsShared
        {
            get;
            set;
        }

        public string GUID
        {
            get;
            set;
        }

        public ElementId Id
        {
            get;
            set;
        }

        public string DefinitionName
        {
            get;
            set;
        }

        public BuiltInParameterGroup DefinitionParameterGroup
        {
            get;
            set;
        }

        public SpecTypeEnum Type
        {
            get;
            set;
        }

        public ForgeTypeId DefinitionUnitType
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as an empty BindingList, so entries can be added without a null check and bound
        /// controls see each change.
        /// </summary>
        public BindingList<string> Files
        {
            get;
            set;
        } = new BindingList<string>();
    }
}
