/*
 * Describes one shared parameter by definition group, definition name, GUID and built-in group,
 * and resolves it against the application's shared parameter file. A definition is accepted only
 * when its GUID equals the stored Guid. The XmlIgnore marks keep the live Revit objects out of
 * serialization, so only the plain identifying values are stored. Setters raise property change
 * notices for bound views.
 */
using Autodesk.Revit.DB;
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CalviRix.Class
{
    public class SharedFamilyParameterData : ParameterDataBase
    {
        public SharedFamilyParameterData() { }
        private string _Parameter;
        [XmlIgnore]
        [ReadOnly(true)]
        public override string Parameter
        {
            get { return this._Parameter; }
            set
            {
                this._Parameter = value;
                OnPropertyChanged("Parameter");
            }
        }
        [Browsable(false)]
        [XmlIgnore]
        private ExternalDefinition ext;
        [XmlIgnore]
        [Browsable(false)]
        public ExternalDefinition FamilyDefinition
        {
            get { return this.ext; }
            set
            {
                this.ext = value;
                // The display name is copied from the definition into the backing field directly,
                // so only a FamilyDefinition change is announced.
                this._Parameter = value.Name;
                OnPropertyChanged("FamilyDefinition");
            }
        }
        private Guid _Guid;
        [Browsable(false)]
        public Guid Guid
        {
            get { return this._Guid; }
            set
            {
                this._Guid = value;
                OnPropertyChanged("_Guid");
            }
        }

        private string _DefinitionGroup = string.Empty;
        public string DefinitionGroup
        {
            get { return this._DefinitionGroup; }
            set
            {
                this._DefinitionGroup = value;
                OnPropertyChanged("DefinitionGroup");
            }
        }

        private string _DefinitionName = string.Empty;
        public string DefinitionName
        {
            get { return this._DefinitionName; }
            set
            {
                this._DefinitionName = value;
                OnPropertyChanged("DefinitionName");
            }
        }
        /// <summary>
        /// Starts as INVALID until a group is chosen. ParameterGroupName shows the enum member
        /// name.
        /// </summary>
        BuiltInParameterGroup _paramgroup = BuiltInParameterGroup.INVALID;
        public BuiltInParameterGroup ParameterGroup
        {
            get { return this._paramgroup; }
            set
            {
                this._paramgroup = value;
                OnPropertyChanged("ParameterGroup");
            }
        }
        [XmlIgnore]
        public override string ParameterGroupName
        {
            get
            {
                var pgroup = this.ParameterGroup;
                return pgroup.ToString();
            }
        }
        FamilyParameter _FamilyParameter;
        [XmlIgnore]
        [Browsable(false)]
        public FamilyParameter FamilyParameter
        {
            get { return this._FamilyParameter; }
            set
            {
                this._FamilyParameter = value;
                OnPropertyChanged("FamilyParameter");
            }
        }

        /// <summary>
        /// Looks the definition up by group and name. The null-conditional chain gives null when
        /// the file, group or definition is missing, and a null GUID never equals Guid, so the
        /// method then returns null instead of adding anything. On a match the parameter is added
        /// to the family with the stored group and the base class's instance flag.
        /// </summary>
        public FamilyParameter AddParameter(Autodesk.Revit.UI.UIDocument uIDocument, Document document)
        {
            var definition = uIDocument.Application.Application.AccessOrCreateSharedParameterFile(true)?.Groups[this.DefinitionGroup]?.Definitions[this.DefinitionName] as ExternalDefinition;
            return definition?.GUID == Guid ? document.FamilyManager.AddParameter(definition, this._paramgroup, this.InstanceParameter) : null;
        }

        /// <summary>
        /// Uses the same lookup and GUID check as AddParameter, but instead of adding, it stores
        /// the match in FamilyDefinition, which also overwrites Parameter with the definition's
        /// name.
        /// </summary>
        public ExternalDefinition GetExternalDefinition(Autodesk.Revit.UI.UIDocument document)
        {
            ExternalDefinition result = null;
            var externalDefinition = document.Application.Application.AccessOrCreateSharedParameterFile(true)?.Groups[this.DefinitionGroup]?.Definitions[this.DefinitionName] as ExternalDefinition;
            if (externalDefinition?.GUID == Guid)
            {
                result = externalDefinition;
                this.FamilyDefinition = externalDefinition;
            }
            return result;
        }
    }
}
