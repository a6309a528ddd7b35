/*
 * Holds one Revit family parameter definition (its name, built-in group and parameter type) and
 * raises a change notification on each set. It can also create that parameter in a document
 * through its FamilyManager.
 */
using Autodesk.Revit.DB;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CalviRix.Class
{
    public class FamilyParameterData : CalviRix.Forms.ParameterDataBase
    {
        private string parameter;
        private BuiltInParameterGroup parameterGroup;
        private ParameterType parameterType;
        private FamilyParameter familyParameter;

        override public string Parameter
            {
            get { return parameter; }

            set
                {
                parameter = value;
                // Notifies on every assignment, even when the value is unchanged, since no
                // comparison is made first.
                OnPropertyChanged("Parameter");
                }
            }
        public BuiltInParameterGroup ParameterGroup
            {
            get { return parameterGroup; }

            set
                {
                parameterGroup = value;
                OnPropertyChanged("ParameterGroup");
                }
            }
        public ParameterType ParameterType
            {
            get { return parameterType; }

            set
                {
                parameterType = value;
                OnPropertyChanged("ParameterType");
                }
            }

        public FamilyParameter AddParameter( Document document )
            {
            // Also passes the inherited InstanceParameter flag. The returned parameter is not
            // stored in FamilyParameter, so callers must assign it themselves if they need it.
            return document.FamilyManager.AddParameter( Parameter, parameterGroup, parameterType, InstanceParameter );
            }

        public override string ParameterGroupName
            {
            get
                {
                BuiltInParameterGroup parameterGroup = ParameterGroup;
                // Yields the enum member name, so PG_GEOMETRY becomes "PG_GEOMETRY".
                return parameterGroup.ToString();
                }
            }

        /// <summary>
        /// Hidden from property grids and skipped by XmlSerializer, so the live Revit object is
        /// neither shown nor written out.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public FamilyParameter FamilyParameter
            {
            get { return familyParameter; }

            set
                {
                familyParameter = value;
                OnPropertyChanged("FamilyParameter");
                }
            }
        }
    }
