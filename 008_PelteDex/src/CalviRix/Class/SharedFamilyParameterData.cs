/*
 * Describes a request for one shared parameter, named by its definition group, definition name and
 * GUID, which can be found in the shared parameter file and added to a family document. Every
 * property setter raises a property change, and setting FamilyDefinition also overwrites Parameter
 * with the definition's name. GetExternalDefinition and AddParameter each look the definition up
 * again from the file returned by AccessOrCreateSharedParameterFile. Neither one relies on the
 * other having run first. Only GetExternalDefinition stores what it finds, and AddParameter leaves
 * the FamilyParameter property untouched.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace CalviRix.Class
{
    /// <summary>
    /// Data Object for Shared Parameter
    /// </summary>
    public class SharedFamilyParameterData : ParameterDataBase
    {
        //Fields
        private string _ParameterName;
        [XmlIgnore]
        [Browsable(false)]
        private ExternalDefinition _FamilyDefinition;
        private Guid _Guid;
        //Only Used as a Request, These are not the Return Values
        private FamilyParameter _FamilyParameter;
        private string _DefinitionGroup = string.Empty;
        private string _DefinitionName = string.Empty;
        /// <summary>
        /// INVALID stays in place until a caller sets a group, and AddParameter passes whatever
        /// value is here straight to FamilyManager.
        /// </summary>
        private BuiltInParameterGroup _ParameterGroup = BuiltInParameterGroup.INVALID;
        #region Constructors
        /// <summary>
        /// Default Constructor for XMLSerializer
        /// </summary>
        public SharedFamilyParameterData() : base()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name of Revit Shared Parameter
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public override string Parameter { get => _ParameterName; set { this._ParameterName = value; this.OnPropertyChanged(nameof(Parameter)); } }
        /// <summary>
        /// Revit Shared Parameter ExternalDefinition
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ExternalDefinition FamilyDefinition { get => _FamilyDefinition; set { this._FamilyDefinition = value; this._ParameterName = value.Name; this.OnPropertyChanged(nameof(FamilyDefinition)); } }
        /// <summary>
        /// Revit Shared Parameter GUID
        /// </summary>
        [Browsable(false)]
        public Guid Guid { get => _Guid; set { this._Guid = value; this.OnPropertyChanged(nameof(Guid)); } }

        /// <summary>
        /// Group of Shared Parameter Definition
        /// </summary>
        public string DefinitionGroup { get => _DefinitionGroup; set { this._DefinitionGroup = value; this.OnPropertyChanged(nameof(DefinitionGroup)); } }
        /// <summary>
        /// Name of Shared Parameter Definition
        /// </summary>
        public string DefinitionName { get => _DefinitionName; set { this._DefinitionName = value; this.OnPropertyChanged(nameof(DefinitionName)); } }
        /// <summary>
        /// This is the group under which AddParameter places the new family parameter.
        /// </summary>
        public BuiltInParameterGroup ParameterGroup { get => _ParameterGroup; set { this._ParameterGroup = value; this.OnPropertyChanged(nameof(ParameterGroup)); } }
        /// <summary>
        /// The value is the enum member's name, so BuiltInParameterGroup.PG_DATA reads as
        /// "PG_DATA".
        /// </summary>
        [XmlIgnore]
        public override string ParameterGroupName { get => ParameterGroup.ToString(); }
        /// <summary>
        /// FamilyParameter Created from this Request
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public FamilyParameter FamilyParameter { get => _FamilyParameter; set { _FamilyParameter = value; this.OnPropertyChanged(nameof(FamilyParameter)); } }
        #endregion

        #region Methods
        /// <summary>
        /// Creates FamilyParameter for this Shared Parameter
        /// </summary>
        /// <param name="uIDocument">Revit uIDocument</param>
        /// <param name="document">Family Document</param>
        public FamilyParameter AddParameter(UIDocument uIDocument, Document document)
        {
            ExternalDefinition externalDefinition = default;
            // The true argument is passed on every lookup, in AddParameter and
            // GetExternalDefinition alike.
            var defFile = uIDocument.Application.Application.AccessOrCreateSharedParameterFile(true);
            if (defFile is not null)
            {
                var group = defFile.Groups[DefinitionGroup];
                if (group is not null)
                {
                    var defintion = group.Definitions[DefinitionName] as ExternalDefinition;
                    externalDefinition = defintion;

                    // A matching name alone is not enough, because a definition whose GUID differs
                    // from Guid is rejected and the method returns null.
                    if (externalDefinition is not null && externalDefinition.GUID == Guid)
                        return document.FamilyManager.AddParameter(externalDefinition, ParameterGroup, InstanceParameter);
                }
            }

            // Null covers each failed step: no file, no group of that name, no definition of that
            // name, or a GUID mismatch.
            return null;
        }
        /// <summary>
        /// Search for Shared Parameter
        /// </summary>
        /// <param name="document">Revit Document</param>
        public ExternalDefinition GetExternalDefinition(UIDocument document)
        {
            ExternalDefinition returnValue = null;
            var defFile = document.Application.Application.AccessOrCreateSharedParameterFile(true);

            if (defFile is not null)
            {
                var group = defFile.Groups[DefinitionGroup];

                if (group is not null)
                {
                    var defintion = group.Definitions[DefinitionName] as ExternalDefinition;

                    // The GUID check means a same-named definition from another parameter is never
                    // cached or returned.
                    if (defintion is not null && defintion.GUID == Guid)
                    {
                        returnValue = defintion;
                        // Going through the property also replaces Parameter with the definition's
                        // name and raises a change notice, while a failed lookup leaves the
                        // earlier FamilyDefinition in place.
                        FamilyDefinition = defintion;
                    }
                }
            }
            return returnValue;
        }
        #endregion
    }
}
