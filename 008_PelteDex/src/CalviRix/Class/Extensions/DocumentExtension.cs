/*
 * Extension methods on a Revit Document that look up element parameters and bind shared parameters
 * described by enum members carrying an EnumGuid attribute. The four HasParameter overloads share
 * one body and differ only in how the parameter is found: by name, by definition, by GUID or by
 * built-in parameter. CreateSharedParameter walks the categories of a SharedParameters member and
 * skips any where AlreadyAddedSharedParameter finds the name already bound. For the rest it gets
 * or creates the external definition, binds it inside a SubTransaction and then calls
 * updateVaryBetweenCategories. Those SubTransactions can start only while the caller holds an open
 * Transaction on the document.
 */
using Autodesk.Revit.DB;
using CalviRix.Class.Enums;
using System;
using System.Collections.Generic;

namespace CalviRix.Class.Extensions
{
    public static class DocumentExtension
    {
        /// <summary>
        /// Returns true when LookupParameter finds a parameter with this name on the element and
        /// false when it finds none.
        /// </summary>
        public static bool HasParameter(this Document revitDoc, ElementId id, string parameterName)
        {
            // get element in memory
            Element element = revitDoc.GetElement(id);
            // validate if element exists in actual project
            if (element == null)
            {
                // An id that resolves to no element throws a plain Exception rather than returning
                // false, so callers must catch it or pass ids they know exist.
                throw new Exception(($"Element with id: {id} not found in project"));
            }
            // get parameter by name
            Parameter parameter = element.LookupParameter(parameterName);
            // Validate if parameter exists
            if (parameter is null)
                return false;
            //Get parameter value
            object value = null;
            // The value is read by storage type; None and any unlisted storage type leave it null.
            switch (parameter.StorageType)
            {
                case StorageType.None:
                    break;
                case StorageType.Double:
                    // Doubles are held in Revit internal units, and the document's format options
                    // for the parameter's unit type supply the display unit to convert into, so a
                    // length comes out in whatever unit the project shows.
                    FormatOptions formatOptions = element.Document.GetUnits().GetFormatOptions(parameter.Definition.UnitType);
                    value = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), formatOptions.DisplayUnits);
                    break;
                case StorageType.ElementId:
                    value = parameter.AsElementId();
                    break;
                case StorageType.Integer:
                    if (parameter.Definition.ParameterType == ParameterType.YesNo)
                    {
                        // Yes/No parameters store an integer, and only 1 gives "True"; 0, or any
                        // other stored value such as 2, gives "False".
                        value = (parameter.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        // Other integers become their decimal text, so a stored 5 gives "5".
                        value = parameter.AsInteger().ToString();
                    }
                    break;
                case StorageType.String:
                    // AsValueString gives the formatted display text of the parameter.
                    value = parameter.AsValueString();
                    break;
                default:
                    break;
            }
            // Only the Integer and String branches produce a string; for a Double or ElementId
            // value the as-cast yields null, so valueString is empty.
            string valueString = value as string ?? string.Empty;
            return true;
        }
        /// <summary>
        /// Resolves each BuiltInCategory listed in the member's EnumGuid attribute to the
        /// document's Category object. The result keeps the attribute's order and any repeats.
        /// </summary>
        public static List<Category> GetCategories(this Document doc, SharedParameters sharedParameter)
        {
            List<Category> categories = new List<Category>();
            foreach (BuiltInCategory item in sharedParameter.GetCategories())
            {
                Category c = doc.Settings.Categories[item];
                categories.Add(c);
            }
            return categories;
            
        }
        /// <summary>
        /// Same element check and value reading as the name overload, but the parameter is found
        /// through the given Definition rather than by matching a name.
        /// </summary>
        public static bool HasParameter(this Document revitDoc, ElementId id, Definition def)
        {
            // get element in memory
            Element element = revitDoc.GetElement(id);
            // validate if element exists in actual project
            if (element == null)
            {
                throw new Exception(($"Element with id: {id} not found in project"));
            }
            // get parameter by definition
            Parameter parameter = element.get_Parameter(def);
            // Validate if parameter exists
            if (parameter is null)
                return false;
            //Get parameter value
            object value = null;
            switch (parameter.StorageType)
            {
                case StorageType.None:
                    break;
                case StorageType.Double:
                    FormatOptions formatOptions = element.Document.GetUnits().GetFormatOptions(parameter.Definition.UnitType);
                    value = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), formatOptions.DisplayUnits);
                    break;
                case StorageType.ElementId:
                    value = parameter.AsElementId();
                    break;
                case StorageType.Integer:
                    if (parameter.Definition.ParameterType == ParameterType.YesNo)
                    {
                        value = (parameter.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        value = parameter.AsInteger().ToString();
                    }
                    break;
                case StorageType.String:
                    value = parameter.AsValueString();
                    break;
                default:
                    break;
            }
            string valueString = value as string ?? string.Empty;
            return true;
        }
        /// <summary>
        /// Finds the parameter by its shared parameter GUID; the throw, true and false cases match
        /// the other overloads.
        /// </summary>
        public static bool HasParameter(this Document revitDoc, ElementId id, Guid guid)
        {
            // get element in memory
            Element element = revitDoc.GetElement(id);
            // validate if element exists in actual project
            if (element == null)
            {
                throw new Exception(($"Element with id: {id} not found in project"));
            }
            // get parameter by guid
            Parameter parameter = element.get_Parameter(guid);
            // Validate if parameter exists
            if (parameter is null)
                return false;
            //Get parameter value
            object value = null;
            switch (parameter.StorageType)
            {
                case StorageType.None:
                    break;
                case StorageType.Double:
                    FormatOptions formatOptions = element.Document.GetUnits().GetFormatOptions(parameter.Definition.UnitType);
                    value = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), formatOptions.DisplayUnits);
                    break;
                case StorageType.ElementId:
                    value = parameter.AsElementId();
                    break;
                case StorageType.Integer:
                    if (parameter.Definition.ParameterType == ParameterType.YesNo)
                    {
                        value = (parameter.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        value = parameter.AsInteger().ToString();
                    }
                    break;
                case StorageType.String:
                    value = parameter.AsValueString();
                    break;
                default:
                    break;
            }
            string valueString = value as string ?? string.Empty;
            return true;
        }
        /// <summary>
        /// Finds the parameter by its BuiltInParameter value; otherwise it behaves like the other
        /// overloads.
        /// </summary>
        public static bool HasParameter(this Document revitDoc, ElementId id, BuiltInParameter bip)
        {
            // get element in memory
            Element element = revitDoc.GetElement(id);
            // validate if element exists in actual project
            if (element == null)
            {
                throw new Exception(($"Element with id: {id} not found in project"));
            }
            // get built-in parameter
            Parameter parameter = element.get_Parameter(bip);
            // Validate if parameter exists
            if (parameter is null)
                return false;
            //Get parameter value
            object value = null;
            switch (parameter.StorageType)
            {
                case StorageType.None:
                    break;
                case StorageType.Double:
                    FormatOptions formatOptions = element.Document.GetUnits().GetFormatOptions(parameter.Definition.UnitType);
                    value = UnitUtils.ConvertFromInternalUnits(parameter.AsDouble(), formatOptions.DisplayUnits);
                    break;
                case StorageType.ElementId:
                    value = parameter.AsElementId();
                    break;
                case StorageType.Integer:
                    if (parameter.Definition.ParameterType == ParameterType.YesNo)
                    {
                        value = (parameter.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        value = parameter.AsInteger().ToString();
                    }
                    break;
                case StorageType.String:
                    value = parameter.AsValueString();
                    break;
                default:
                    break;
            }
            string valueString = value as string ?? string.Empty;
            return true;
        }
        /// <summary>
        /// Reports whether some binding in the document has a definition named paraName whose
        /// categories include boundCategory. The name comparison is exact and case-sensitive, and
        /// the loop keeps going after a name match with no category match. So a name bound only to
        /// other categories gives false.
        /// </summary>
        public static bool AlreadyAddedSharedParameter(this Document doc, string paraName, BuiltInCategory boundCategory)
        {
            try
            {
                DefinitionBindingMapIterator iterator = doc.ParameterBindings.ForwardIterator();
                // use forwardIterator to traverse parameter bindings defined in current doc.
                while (iterator.MoveNext())
                {
                    // if finding the same parameter has defined in current doc, check its categories.
                    if (iterator.Key.Name.Equals(paraName))
                    {
                        // if the parameter is already bound to the same category, return true to avoid repeatedly add.
                        foreach (Category item in (iterator.Current as ElementBinding).Categories)
                        {
                            int categoryId = item.Id.IntegerValue;
                            // A built-in category's ElementId integer equals its BuiltInCategory
                            // enum value, so the two compare directly as ints.
                            if (categoryId.Equals((int)boundCategory))
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception)
            {
                // Any exception while traversing, such as a binding that is not an ElementBinding,
                // is reported as not added. CreateSharedParameter then tries to bind again.
                return false;
            }
           
        }
        /// <summary>
        /// Binds the member's shared parameter to each of its categories that lacks it. With
        /// categories Walls and Doors where only Walls is bound, the Walls pass is skipped and the
        /// Doors pass inserts or reinserts a binding covering both.
        /// </summary>
        public static void CreateSharedParameter(this Document doc, DefinitionGroup group, SharedParameters sharedParameter)
        {
            var binding = doc.ParameterBindings;
            foreach (BuiltInCategory c in sharedParameter.GetCategories())
            {
                if (AlreadyAddedSharedParameter(doc,sharedParameter.GetName(),c) == false)
                {
                    // The whole category set is built on each pass, so Insert may be called for
                    // the same definition more than once. When an earlier pass has already bound
                    // the name, Insert returns false and the binding is replaced with ReInsert.
                    CategorySet categorySet = doc.Application.CreateCategorySet(doc, sharedParameter);
                    // The Definitions indexer yields null when the group has no definition of this
                    // name, which selects the creation branch.
                    Definition definition = group.Definitions[sharedParameter.GetName()];
                    if (definition == null)
                    {
                        // The new definition takes its name, type, visibility and GUID from the
                        // member's EnumGuid attribute.
                        ExternalDefinitionCreationOptions externalDefinitionCreationOption = new ExternalDefinitionCreationOptions(sharedParameter.GetName(), sharedParameter.GetParameterType()) { Visible=sharedParameter.isVisible(), GUID = sharedParameter.GetGuid() };
                        definition = group.Definitions.Create(externalDefinitionCreationOption);
                        
                    }
                    // Each binding attempt runs in its own SubTransaction, so a failure rolls back
                    // only that attempt and the loop moves on to the next category.
                    using (SubTransaction trans = new SubTransaction(doc))
                    {
                        try
                        {
                            trans.Start();
                            switch (sharedParameter.GetBidningType())
                            {
                                case BindingType.Instance:
                                    InstanceBinding instanceBinding = doc.Application.Create.NewInstanceBinding(categorySet);
                                    if (!binding.Insert(definition, instanceBinding, sharedParameter.GetBuiltInParameterGroup()))
                                        binding.ReInsert(definition, instanceBinding, sharedParameter.GetBuiltInParameterGroup());
                                    break;
                                case BindingType.Type:
                                    TypeBinding typeBinding = doc.Application.Create.NewTypeBinding(categorySet);
                                    if (!binding.Insert(definition, typeBinding, sharedParameter.GetBuiltInParameterGroup()))
                                        binding.ReInsert(definition, typeBinding, sharedParameter.GetBuiltInParameterGroup());
                                    break;
                                // The Element binding type binds nothing, and the subtransaction
                                // commits with no change.
                                case BindingType.Element:
                                    break;
                            }

                            trans.Commit();
                            
                        }
                        catch
                        {
                            // The exception is not rethrown, so the method returns normally even
                            // when this binding was not made.
                            trans.RollBack();                        
                        }
                    }
                    // Runs after every attempt, rolled back or not, and finds the definition again
                    // from the document's bindings.
                    updateVaryBetweenCategories(doc, sharedParameter);
                }
            }
            
        }
        /// <summary>
        /// When the member's attribute allows it, lets the bound definition's values vary between
        /// group instances. It needs the definition already bound, so it must follow the binding
        /// step; with no binding of that name it returns without change.
        /// </summary>
        private static void updateVaryBetweenCategories(Document d, SharedParameters parameter)
        {
            if (parameter.AllowVaryBetweenGroups())
            {
                InternalDefinition def = null;
                var iterator = d.ParameterBindings.ForwardIterator();
                while (iterator.MoveNext())
                {

                    Definition definition = iterator.Key;
                    // Only the first binding whose name matches is used, and if that definition is
                    // not an InternalDefinition, def stays null.
                    if (definition.Name == parameter.GetName())
                    {
                        def = definition as InternalDefinition;
                        break;
                    }
                }
                if(def == null)
                {
                    return;
                }

                using (SubTransaction subTrans = new SubTransaction(d))
                {
                    subTrans.Start();
                    try
                    {
                        // Only types accepted by isTextType on a binding other than Type are
                        // switched on; in every other case the subtransaction commits with no
                        // change.
                        if (isTextType(parameter.GetParameterType()) && parameter.GetBidningType()!=BindingType.Type)
                        {
                            def.SetAllowVaryBetweenGroups(d, true);
                        }
                        subTrans.Commit();
                    }
                    catch (Exception)
                    {
                        subTrans.RollBack();
                    }
                }
            }
        }
        /// <summary>
        /// Lists the parameter types that updateVaryBetweenCategories will let vary between groups;
        /// every other type returns false.
        /// </summary>
        private static bool isTextType(ParameterType type)
        {
            if (type == ParameterType.Text)
            {
                return true;
            }
            if (type == ParameterType.Area)
            {
                return true;
            }
            if (type == ParameterType.Volume)
            {
                return true;
            }
            // These two types are matched by raw integer value instead of by an enum member name.
            if ((int)type == 172)
            {
                return true;
            }
            if ((int)type == 222)
            {
                return true;
            }
            if (type == ParameterType.URL)
            {
                return true;
            }
            if (type == ParameterType.Material)
            {
                return true;
            }
            if (type == ParameterType.Image)
            {
                return true;
            }
            return false;
        }
    }
}
