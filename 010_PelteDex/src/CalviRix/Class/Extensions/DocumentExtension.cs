/*
 * Extension methods that bind shared parameters to a Revit document's categories.
 * CreateSharedParameter drives the work: for each target category it asks
 * AlreadyAddedSharedParameter whether the name is already bound there. If not, it reuses or
 * creates the definition in the given group, binds it inside a sub-transaction, then calls
 * SetVaryBetweenGroups. EnumExtensions reads per-member settings (name, GUID, categories, binding
 * kind, spec, group and flags) from an EnumGuid attribute by reflection.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.IO;
using CalviRix.Class;
using CalviRix.Class.Enums;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace CalviRix.Class.Extensions
{
	public static class DocumentExtension
	{
		/// <summary>
		/// Returns false only when the element has no parameter with that name, and true otherwise;
		/// an id that resolves to no element throws.
		/// </summary>
		public static bool HasParameter(this Document revitDoc, ElementId id, string parameterName)
		{
			var element = revitDoc.GetElement(id);
			if (element == null) throw new Exception($"Element with id: {id} not found!");
			var param = element.LookupParameter(parameterName);
			if (param == null) return false;
			dynamic valueStr = null;
			switch (param.StorageType)
			{
				case StorageType.Double:
					var unit = element.Document.GetUnits();
					// Display units come from the document's format options for the parameter's
					// unit type, so the double is converted to whatever unit the project shows.
					var formatOptions = unit.GetFormatOptions(param.Definition.UnitType);
					var valueDouble = UnitUtils.ConvertFromInternalUnits(param.AsDouble(), formatOptions.DisplayUnits);
					valueStr = valueDouble;
					break;
				case StorageType.ElementId:
					valueStr = param.AsElementId();
					break;
				case StorageType.Integer:
					if (param.Definition.ParameterType == ParameterType.YesNo)
					{
						valueStr = (param.AsInteger() == 1).ToString();
					}
					else
					{
						valueStr = param.AsInteger().ToString();
					}
					break;
				case StorageType.None:
					valueStr = param.AsValueString();
					break;
				case StorageType.String:
					valueStr = param.AsString();
					break;
			}

			string value = valueStr == null ? string.Empty : valueStr.ToString();
			return true;
		}

		/// <summary>
		/// Builds one Category per built-in category from the parameter's settings, in the same
		/// order.
		/// </summary>
		public static List<Category> GetCategories(this Document doc, SharedParameters sharedParameter)
		{
			List<Category> result = new List<Category>();
			var builtInCategories = sharedParameter.GetCategories();
			foreach (var builtIn in builtInCategories)
			{
				var category = doc.Settings.Categories.get_Item(builtIn);
				result.Add(category);
			}

			return result;
		}

		/// <summary>
		/// True only if a binding whose definition name matches exactly (case-sensitive) includes
		/// the category, compared by the category id's integer value against the enum's number. Any
		/// exception during the scan, such as a binding that is not an ElementBinding, yields
		/// false.
		/// </summary>
		public static bool AlreadyAddedSharedParameter(this Document doc, string paraName, BuiltInCategory boundCategory)
		{
			try
			{
				BindingMap bm = doc.ParameterBindings;
				DefinitionBindingMapIterator iter = bm.ForwardIterator();

				while (iter.MoveNext())
				{
					if (iter.Key.Name.Equals(paraName))
					{
						ElementBinding elemBinding = iter.Current as ElementBinding;
						CategorySet catSet = elemBinding.Categories;
						foreach (Category cat in catSet)
						{
							//parameter is added in doc level
							if (cat.Id.IntegerValue.Equals((int)boundCategory)) return true;
						}
					}
				}
			}
			catch
			{
				return false;
			}

			return false;
		}

		/// <summary>
		/// Needs an open transaction on doc, since each binding runs in a SubTransaction.
		/// Categories that already carry the name are skipped. For the rest, the definition is
		/// looked up in the group by name and is created with the attribute's GUID and visibility
		/// only when missing.
		/// </summary>
		public static void CreateSharedParameter(this Document doc, DefinitionGroup group , SharedParameters sharedParameter)
		{

			var buildInCateories = sharedParameter.GetCategories();
			BindingMap map = doc.ParameterBindings;
			//Create a set of categories where the parameter would be applied.
			foreach (var boundCategory in buildInCateories)
			{
				if (!doc.AlreadyAddedSharedParameter(sharedParameter.GetName(), boundCategory))
				{
					var categories = doc.Application.CreateCategorySet(doc, sharedParameter);
					//Check that the given Parameter with the same name doesn't exist
					var definition = group.Definitions.get_Item(sharedParameter.GetName());
					if (definition == null)
					{
						var externalDefinitionCreationOptions = new ExternalDefinitionCreationOptions(sharedParameter.GetName(), sharedParameter.GetParameterType());
						externalDefinitionCreationOptions.Visible = sharedParameter.isVisible();
						externalDefinitionCreationOptions.GUID = sharedParameter.GetGuid();
						definition = group.Definitions.Create(externalDefinitionCreationOptions);
					}

					// A failure rolls back only this binding and is swallowed, so the loop
					// continues and SetVaryBetweenGroups still runs.
					using (var sub = new SubTransaction(doc))
					{
						try
						{
							sub.Start();
							switch (sharedParameter.GetBidningType())
							{
								// Element binding adds nothing, and the empty sub-transaction is
								// still committed.
								case BindingType.Element: break;

								case BindingType.Instance:
									var newIb = doc.Application.Create.NewInstanceBinding(categories);
									// Insert returns false when the definition is already mapped;
									// ReInsert then replaces its binding with the new category
									// set.
									if (!map.Insert(definition, newIb, sharedParameter.GetBuiltInParameterGroup()))
										map.ReInsert(definition, newIb, sharedParameter.GetBuiltInParameterGroup());
									break;
								case BindingType.Type:
									var newTb = doc.Application.Create.NewTypeBinding(categories);
									if (!map.Insert(definition, newTb, sharedParameter.GetBuiltInParameterGroup()))
										map.ReInsert(definition, newTb, sharedParameter.GetBuiltInParameterGroup());
									break;
							}

							sub.Commit();
						}
						catch
						{
							sub.RollBack();
						}
					}


					doc.SetVaryBetweenGroups(sharedParameter);
				}
			}
		}

		/// <summary>
		/// Acts only when the attribute allows varying and stops at the first binding whose name
		/// matches. It changes that binding only if its definition is an InternalDefinition, the
		/// spec passes isApplicableVaryValue and the binding is not a type binding; errors are
		/// rolled back and ignored.
		/// </summary>
		static void SetVaryBetweenGroups(this Document doc, SharedParameters sharedParameter)
		{
			if (sharedParameter.AllowVaryBetweenGroups())
			{
				// find the existing parameter binding
				var map = doc.ParameterBindings;
				var iter = map.ForwardIterator();
				while (iter.MoveNext())
				{
					var definition = iter.Key;
					if (definition.Name == sharedParameter.GetName())
					{
						var def = definition as InternalDefinition;
						if (def != null)
						{
							using (var sub = new SubTransaction(doc))
							{
								sub.Start();
								try
								{
									var boolean = isApplicableVaryValue(sharedParameter.GetParameterType()) && sharedParameter.GetBidningType() != BindingType.Type;
									if (boolean)
									{
										def.SetAllowVaryBetweenGroups(doc, true);
									}

									sub.Commit();
								}
								catch (Exception)
								{

									sub.RollBack();
								}
							}
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Specs for which this code lets group instances vary the value; any other spec returns
		/// false.
		/// </summary>
		static bool isApplicableVaryValue(ParameterType specType)
		{
			
			if(specType == ParameterType.Text) return true;
			if (specType == ParameterType.Area) return true;
			if (specType == ParameterType.Volume) return true;
			if ((int)specType == 222) return true;
			if ((int)specType == 172) return true;
			if (specType == ParameterType.URL) return true;
			if (specType == ParameterType.Material) return true;
			if (specType == ParameterType.Image) return true;
			return false;
		}
	}

	public static class EnumExtensions
	{
		/// <summary>
		/// Reads the first non-inherited T on the member named by value.ToString(), or returns null
		/// if there is none. A value naming no single member leaves GetMember empty, so the index
		/// throws.
		/// </summary>
		public static T GetAttribute<T>(this Enum value) where T : Attribute
		{
			Type type = value.GetType();
			var memberInfo = type.GetMember(value.ToString());
			var attributes = memberInfo[0].GetCustomAttributes(typeof(T), false);
			return attributes.Length > 0 ? (T)attributes[0] : null;
		}

		/// <summary>
		/// Falls back to the member's own name when EnumGuid is absent; for example, a bare member
		/// Foo yields "Foo".
		/// </summary>
		public static string GetName(this Enum value)
		{
			var attribute = value.GetAttribute<EnumGuid>();
			return attribute== null ? value.ToString() : attribute.Name;
		}

		/// <summary>
		/// This getter and those below expect EnumGuid to be present; without it they throw
		/// NullReferenceException rather than falling back like GetName.
		/// </summary>
		public static Guid GetGuid(this Enum value)
		{
			var attribute = value.GetAttribute<EnumGuid>();
			return attribute.Guid;
		}

		public static BuiltInCategory[] GetCategories(this Enum value)
		{
			var attribute = value.GetAttribute<EnumGuid>();
			return attribute.Categories;
		}

		public static BindingType GetBidningType(this Enum value)
		{
			var attribute = value.GetAttribute<EnumGuid>();
			return attribute.Binding;
		}

		public static ParameterType GetParameterType(this Enum value)
		{
			var attribute = value.GetAttribute<EnumGuid>();
			return attribute.ParameterType;
		}

		public static BuiltInParameterGroup GetBuiltInParameterGroup(this Enum value)
		{
			var attribute = value.GetAttribute<EnumGuid>();
			return attribute.BuiltInParameterGroup;
		}

		public static bool AllowVaryBetweenGroups(this Enum value)
		{
			var attribute = value.GetAttribute<EnumGuid>();
			return attribute.AllowVaryBetweenGroups;
		}

		public static bool isVisible(this Enum value)
		{
			var attribute = value.GetAttribute<EnumGuid>();
			return attribute.Visible;
		}
	}
}
