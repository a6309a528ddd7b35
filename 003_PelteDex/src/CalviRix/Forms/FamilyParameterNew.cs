/*
 * Plain data holder describing one Revit family parameter, where each property reads and writes
 * its own backing field with no validation and no change notification, so a new instance has null
 * references, false and default values until a caller sets them.
 */
using CalviRix.Class.Enums;
using Autodesk.Revit.DB;
using System;
using System.ComponentModel;

namespace CalviRix.Forms
{
    public class FamilyParameterNew
    {
        private bool _isShared;
        /// <summary>
        /// Kept as text rather than a Guid, so any string, including an empty or malformed one, is
        /// accepted as is.
        /// </summary>
        private string _GUID;
        private ElementId _Id;
        private string _definitionName;
        private ForgeTypeId _definitionParameterGroup;
        private SpecTypeEnum _type;
        private ForgeTypeId _definitionUnitType;
        /// <summary>
        /// Starts as an empty list so Files is non-null by default, though the setter accepts null;
        /// being a BindingList, adding or removing items raises ListChanged for bound controls.
        /// </summary>
        private BindingList<string> _files = new BindingList<string>();

        public bool IsShared
        {
            get { return _isShared; }
            set { _isShared = value; }
        }

        public string GUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }

        public ElementId Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string DefinitionName
        {
            get { return _definitionName; }
            set { _definitionName = value; }
        }

        public ForgeTypeId DefinitionParameterGroup
        {
            get { return _definitionParameterGroup; }
            set { _definitionParameterGroup = value; }
        }

        public SpecTypeEnum Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public ForgeTypeId DefinitionUnitType
        {
            get { return _definitionUnitType; }
            set { _definitionUnitType = value; }
        }

        public BindingList<string> Files
        {
            get { return _files; }
            set { _files = value; }
        }
    }
}
