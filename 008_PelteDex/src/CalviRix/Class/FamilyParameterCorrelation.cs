/*
 * Data holders for family parameters. FamilyParameterData keeps a parameter's name, group and
 * type, raises change notifications through its base class whenever a property is set, and can add
 * itself through a family document's FamilyManager. FamParameterGroup pairs a parameter group with
 * a list of FamParameter entries, and FamilyTypeLine carries one family type's name, version and
 * list of values.
 */
using Autodesk.Revit.DB;
using CalviRix.Forms;
using System;
using System.Collections.Generic;

namespace CalviRix.Class
{
    public class FamParameter
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
    public class FamilyParameterData:ParameterDataBase
    {
        private string _parameter;
        private BuiltInParameterGroup _parameterGroup;
        private ParameterType _parameterType;
        FamilyParameter _familyParameter;
        public override string Parameter { get => _parameter; 
            set
            {
                _parameter = value;
                OnPropertyChanged(nameof(Parameter));
            } }
        public BuiltInParameterGroup ParameterGroup { get => _parameterGroup; 
            set
            {
                _parameterGroup = value;
                OnPropertyChanged(nameof(ParameterGroup));
            }
        }
        public ParameterType ParameterType
        {
            get => _parameterType;
            set
            {
                _parameterType = value;
                OnPropertyChanged(nameof(ParameterType));
            }
        }
        /// <summary>
        /// The inherited InstanceParameter flag chooses between an instance and a type parameter.
        /// The created FamilyParameter is only returned, not stored in the FamilyParameter
        /// property, so callers assign it themselves when they need it.
        /// </summary>
        public FamilyParameter AddParameter(Document document)
        {
            return document.FamilyManager.AddParameter(Parameter, _parameterGroup, _parameterType, InstanceParameter);
        }
        public override string ParameterGroupName
        { 
            get
            {
                // Gives the enum member's name, for example PG_TEXT.
                return ParameterGroup.ToString();
            }
        }
        /// <summary>
        /// Hidden from property grids and skipped by XmlSerializer, so a deserialized copy comes
        /// back with this property null.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public FamilyParameter FamilyParameter
        {
            get { return _familyParameter; }
            set
            {
                _familyParameter = value;
                OnPropertyChanged(nameof(FamilyParameter));

            }
        }
    }
    public class FamParameterGroup
    {
        private BuiltInParameterGroup builtInParameter;
        /// <summary>
        /// Starts as an empty list, so adding to a new instance works, though the setter can still
        /// replace it.
        /// </summary>
        private List<FamParameter> famParameters = new List<FamParameter>();
        public BuiltInParameterGroup builtInParameterGroup
        {
            get { return builtInParameter; }
            set { builtInParameter = value; }
        }
        public List<FamParameter> parameters
        {
            get { return famParameters; }
            set { famParameters = value; }
        }
    }
    public class FamilyTypeLine
    {
        /// <summary>
        /// Has no initializer, so Values is null until set, unlike the list in FamParameterGroup.
        /// </summary>
        private List<string> _values;
        private string _typeName;
        private string _version;
        public List<string> Values
        {
            get { return _values; }
            set { _values = value; }
        }
        public string TypeName { get => _typeName; set => _typeName = value; }
        public string Version { get => _version; set => _version = value; }
    }
}
