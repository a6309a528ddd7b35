/*
 * Describes one shared parameter by group, name and GUID and attaches it to a family document
 * through the Revit API. AddParameter and GetExternalDefinition look the definition up in the same
 * way: the application's shared parameter file, then the group named by DefinitionGroup, then the
 * definition named by DefinitionName. They accept it only when its GUID equals Guid, and any
 * failed step leaves the result null. AddParameter then adds the definition to the family under
 * ParameterGroup, while GetExternalDefinition stores it in FamilyDefinition, which also overwrites
 * Parameter with the definition's name. Every setter raises a change notification under its own
 * property name.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CalviRix.Class
{
    public class SharedFamilyParameterData : ParameterDataBase
    {
        private string _parameterName;

        [XmlIgnore]
        [Browsable(false)]
        private ExternalDefinition _familyDefinition;

        /// <summary>
        /// The GUID that a definition found by name must carry before either lookup method accepts
        /// it.
        /// </summary>
        private Guid _sharedParameter;

        private FamilyParameter _familyParameter;

        private string _definitionGroup = string.Empty;

        private string _definitionName = string.Empty;

        /// <summary>
        /// Stays INVALID until ParameterGroup is set, and AddParameter passes it as it is.
        /// </summary>
        private BuiltInParameterGroup _builInParameterGroup = BuiltInParameterGroup.INVALID;

        [XmlIgnore]
        [ReadOnly(true)]
        public override string Parameter
        {
            get
            {
                string parameterName = _parameterName;
                return parameterName;
            }
            set
            {
                _parameterName = value;
                OnPropertyChanged("Parameter");
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public ExternalDefinition FamilyDefinition
        {
            get
            {
                ExternalDefinition familyDefinition = _familyDefinition;
                return familyDefinition;
            }
            set
            {
                _familyDefinition = value;
                // Writes the backing field directly, so Parameter changes without a "Parameter"
                // notification and only "FamilyDefinition" is raised.
                _parameterName = _familyDefinition.Name;
                OnPropertyChanged("FamilyDefinition");
            }
        }

        [Browsable(false)]
        public Guid Guid
        {
            get
            {
                Guid guid = _sharedParameter;
                return guid;
            }
            set
            {
                _sharedParameter = value;
                OnPropertyChanged("Guid");
            }
        }

        /// <summary>
        /// Lookup key for the group in the shared parameter file; empty until set.
        /// </summary>
        public string DefinitionGroup
        {
            get
            {
                string definitionGroup = _definitionGroup;
                return definitionGroup;
            }
            set
            {
                _definitionGroup = value;
                OnPropertyChanged("DefinitionGroup");
            }
        }

        /// <summary>
        /// Lookup key for the definition within that group; empty until set.
        /// </summary>
        public string DefinitionName
        {
            get
            {
                string definitionName = _definitionName;
                return definitionName;
            }
            set
            {
                _definitionName = value;
                OnPropertyChanged("DefinitionName");
            }
        }

        public BuiltInParameterGroup ParameterGroup
        {
            get
            {
                BuiltInParameterGroup builInParameterGroup = _builInParameterGroup;
                return builInParameterGroup;
            }
            set
            {
                _builInParameterGroup = value;
                OnPropertyChanged("ParameterGroup");
            }
        }

        [XmlIgnore]
        public override string ParameterGroupName
        {
            get
            {
                BuiltInParameterGroup parameterGroup = ParameterGroup;
                string value = parameterGroup.ToString();
                return value;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public FamilyParameter FamilyParameter
        {
            get
            {
                FamilyParameter familyParameter = _familyParameter;
                return familyParameter;
            }
            set
            {
                _familyParameter = value;
                OnPropertyChanged("FamilyParameter");
            }
        }

        public FamilyParameter AddParameter(UIDocument uIDocument, Document document)
        {
            DefinitionFile definitionFile = uIDocument.Application.Application.AccessOrCreateSharedParameterFile(true);
            FamilyParameter result = null;
            // A missing file, group or definition leaves result null instead of throwing, so
            // callers have to check for null.
            if (definitionFile != null)
            {
                DefinitionGroup definitionGroup = definitionFile.Groups[DefinitionGroup];
                if (definitionGroup != null)
                {
                    ExternalDefinition externalDefinition = definitionGroup.Definitions[DefinitionName] as ExternalDefinition;
                    // Requiring the GUID to match keeps a different shared parameter that has the
                    // same group and name from being added.
                    if (externalDefinition != null && externalDefinition.GUID == Guid)
                    {
                        // FamilyManager changes follow Revit's rules, so document must be a family
                        // document with an open transaction. The instance or type choice comes
                        // from the inherited InstanceParameter.
                        result = document.FamilyManager.AddParameter(externalDefinition, _builInParameterGroup, InstanceParameter);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when no definition with matching group, name and GUID exists.
        /// </summary>
        public ExternalDefinition GetExternalDefinition(UIDocument document)
        {
            ExternalDefinition result = null;
            DefinitionFile definitionFile = document.Application.Application.AccessOrCreateSharedParameterFile(true);
            if (definitionFile != null)
            {
                DefinitionGroup definitionGroup = definitionFile.Groups[DefinitionGroup];
                if (definitionGroup != null)
                {
                    ExternalDefinition externalDefinition = definitionGroup.Definitions[DefinitionName] as ExternalDefinition;
                    if (externalDefinition != null && externalDefinition.GUID == Guid)
                    {
                        result = externalDefinition;
                        // Side effect: a successful lookup also sets FamilyDefinition and
                        // therefore overwrites Parameter with the definition's name.
                        FamilyDefinition = externalDefinition;
                    }
                }
            }

            return result;
        }
    }
}
