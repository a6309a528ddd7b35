/*
 * Describes one family parameter to create: its name, Revit parameter group and parameter type, on
 * top of ParameterDataBase, whose OnPropertyChanged every setter here raises with the property's
 * name. AddParameter hands these values, with the InstanceParameter flag from the base class, to
 * the document's FamilyManager. The resulting FamilyParameter can be kept in a property hidden
 * from property grids and skipped by XML serialization.
 */
using CalviRix.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace CalviRix.Class
{
    public class FamilyParameterData : ParameterDataBase
    {
        #region private fields

        private string _parameter;
        private BuiltInParameterGroup _parameterGroup;
        private ParameterType _parameterType;
        private FamilyParameter _familyParameter;

        #endregion
        public override string Parameter
        {
            get => _parameter;
            set
            {
                _parameter = value;
                OnPropertyChanged("Parameter");
            }
        }

        public BuiltInParameterGroup ParameterGroup
        {
            get => _parameterGroup;
            set
            {
                _parameterGroup = value;
                OnPropertyChanged("ParameterGroup");
            }
        }

        public ParameterType ParameterType
        {
            get => _parameterType;
            set
            {
                _parameterType = value;
                OnPropertyChanged("ParameterType");
            }
        }

        /// <summary>
        /// Needs a family document, as FamilyManager is only available while editing a family, and
        /// an open transaction; the returned parameter is not stored in the FamilyParameter
        /// property here.
        /// </summary>
        public FamilyParameter AddParameter(Document document)
        {
            return document.FamilyManager.AddParameter(Parameter, ParameterGroup, ParameterType, InstanceParameter);
        }

        /// <summary>
        /// Yields the group's enum member name, for example "PG_GEOMETRY" for
        /// BuiltInParameterGroup.PG_GEOMETRY.
        /// </summary>
        public override string ParameterGroupName
        {
            get
            {
                return ParameterGroup.ToString();
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public FamilyParameter FamilyParameter { get => _familyParameter; set { _familyParameter = value; OnPropertyChanged("FamilyParameter"); } }
    }
}
