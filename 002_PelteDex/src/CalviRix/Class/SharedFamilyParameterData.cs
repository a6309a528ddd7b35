/*
 * Describes one shared parameter to add to a family, identified by group name, definition name and
 * GUID in the shared parameter file. Its properties raise change notifications through the base
 * class, and XmlIgnore keeps the live Revit objects out of XML. AddParameter and
 * GetExternalDefinition look the definition up the same way and accept it only when its GUID
 * matches. GetExternalDefinition also stores the match in FamilyDefinition, which renames
 * Parameter.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalviRix.Class
{
	public class SharedFamilyParameterData : ParameterDataBase
	{
		private string _parameter;

		[XmlIgnore]
		[Browsable(false)]
		private ExternalDefinition _familydefinition;

		private Guid _guid;

		private string _definitiongroup = string.Empty;

		private string _definitionname = string.Empty;

		private ForgeTypeId _parametergroup = new ForgeTypeId();

		private FamilyParameter _familyparameter;

		[XmlIgnore]
		[ReadOnly(true)]
		public override string Parameter
		{
			get
			{
				return _parameter;
			}
			set
			{
				_parameter = value;
				OnPropertyChanged("Parameter");
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public ExternalDefinition FamilyDefinition
		{
			get
			{
				return _familydefinition;
			}
			set
			{
				_familydefinition = value;
				// Parameter is rewritten through its field, so no Parameter change is raised. The
				// value must not be null, because its Name is read.
				_parameter = _familydefinition.Name;
				OnPropertyChanged("FamilyDefinition");
			}
		}

		[Browsable(false)]
		public Guid Guid
		{
			get
			{
				return _guid;
			}
			set
			{
				_guid = value;
				OnPropertyChanged("Guid");
			}
		}

		public string DefinitionGroup
		{
			get
			{
				return _definitiongroup;
			}
			set
			{
				_definitiongroup = value;
				OnPropertyChanged("DefinitionGroup");
			}
		}

		public string DefinitionName
		{
			get
			{
				return _definitionname;
			}
			set
			{
				_definitionname = value;
				OnPropertyChanged("DefinitionName");
			}
		}

		public ForgeTypeId ParameterGroup
		{
			get
			{
				return _parametergroup;
			}
			set
			{
				_parametergroup = value;
				OnPropertyChanged("ParameterGroup");
			}
		}

		[XmlIgnore]
		public override string ParameterGroupName => ParameterGroup.ToString();

		[XmlIgnore]
		[Browsable(false)]
		public FamilyParameter FamilyParameter
		{
			get
			{
				return _familyparameter;
			}
			set
			{
				_familyparameter = value;
				OnPropertyChanged("FamilyParameter");
			}
		}

		/// <summary>
		/// Returns null when the definition file, the group, or a definition with the same name and
		/// GUID is missing. Otherwise the family manager adds the definition under the stored
		/// group, as an instance or type parameter according to InstanceParameter. Like any Revit
		/// model change, this must run inside an open transaction.
		/// </summary>
		public FamilyParameter AddParameter(UIDocument uIDocument, Document document)
		{
			DefinitionFile definitionFile = uIDocument.Application.Application.AccessOrCreateSharedParameterFile(true);
			if (definitionFile != null)
			{
				DefinitionGroup definitionGroup = definitionFile.Groups[DefinitionGroup];
				if (definitionGroup != null)
				{
					// A definition with the right name but another GUID is treated as not found.
					if (definitionGroup.Definitions[DefinitionName] is ExternalDefinition externalDefinition && externalDefinition.GUID == Guid)
					{
						return document.FamilyManager.AddParameter(externalDefinition, _parametergroup, InstanceParameter);
					}
					return null;
				}
				return null;
			}
			return null;
		}

		public ExternalDefinition GetExternalDefinition(UIDocument document)
		{
			ExternalDefinition result = null;
			DefinitionFile definitionFile = document.Application.Application.AccessOrCreateSharedParameterFile(true);
			if (definitionFile != null)
			{
				DefinitionGroup definitionGroup = definitionFile.Groups[DefinitionGroup];
				if (definitionGroup != null && definitionGroup.Definitions[DefinitionName] is ExternalDefinition externalDefinition && externalDefinition.GUID == Guid)
				{
					result = externalDefinition;
					FamilyDefinition = externalDefinition;
				}
			}
			return result;
		}
	}
}
