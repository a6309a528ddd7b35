/*
 * Describes one family parameter to create: its name, group and spec type, each setter raising a
 * change notification through the base class. It also holds the FamilyParameter that Revit
 * returns. AddParameter creates the parameter through the document's FamilyManager, turning the
 * SpecTypeEnum into a ForgeTypeId and taking InstanceParameter from the base.
 */
using CalviRix.Class.Enums;
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using Autodesk.Revit.DB;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CalviRix.Class
{
    public class FamilyParameterData : ParameterDataBase
    {
        private string _Parameter; 
        private ForgeTypeId _ParameterGroup;
        private SpecTypeEnum _Type;
        private FamilyParameter _FamilyParameter;
        public override string Parameter
        {
            get { return _Parameter; }
            set {
                _Parameter = value;
                OnPropertyChanged(nameof(Parameter));
            }
        }
        public ForgeTypeId ParameterGroup
        {
            get { return _ParameterGroup; }
            set {
                _ParameterGroup = value;
                OnPropertyChanged(nameof(ParameterGroup));
            }
        }
        public SpecTypeEnum Type
        {
            get { return _Type; }
            set {
                _Type = value;
                OnPropertyChanged(nameof(Type));
            }
        }
        /// <summary>
        /// Needs a family document inside an open transaction. The returned parameter is not stored
        /// in FamilyParameter here, so the caller has to assign it.
        /// </summary>
        public FamilyParameter AddParameter(Document document)
        {
            return document.FamilyManager.AddParameter(Parameter, ParameterGroup, new ForgeTypeId().GetForgeTypeId(Type), InstanceParameter);
        }

        /// <summary>
        /// Throws if ParameterGroup has not been set.
        /// </summary>
        public override string ParameterGroupName => ParameterGroup.ToString();
        /// <summary>
        /// Kept out of property grids and XML because it holds a live Revit object.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public FamilyParameter FamilyParameter 
        { 
            get 
            { 
                return _FamilyParameter; 
            }
            set 
            { 
                _FamilyParameter = value;
                OnPropertyChanged(nameof(FamilyParameter));
            } 
        }
    }
}
