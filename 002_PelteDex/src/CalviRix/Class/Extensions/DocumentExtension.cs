/*
 * Extension methods on a Revit document that check element parameters, list the document's
 * categories and bind shared parameters described by SharedParameters enum values.
 * CreateSharedParameter drives the binding path: for each category in the value's EnumGuid
 * attribute it asks AlreadyAddedSharedParameter whether the binding map already links a definition
 * of that name to that category, finds or creates the definition in the group, binds it inside a
 * sub-transaction, then calls SetVaryBetweenGroupsForDef. Enum values passed in must carry an
 * EnumGuid attribute, since the category, GUID, visibility and binding lookups read from it.
 */
using CalviRix.Class.Enums;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalviRix.Class.Extensions
{
    // Extension methods for Revit SDK Document class
    public static class DocumentExtension
    {
        public static bool HasParameter(this Document revitDoc, ElementId id, string parameterName)
        {



            // An id that resolves to no element throws rather than returning false, so callers
            // must pass ids that exist in this document.
            var item = revitDoc.GetElement(id);

            if (item == null)
            {
                throw new Exception($"Item not found:{id}");
            }
            var param = item.LookupParameter(parameterName);

            if (param == null)
            {
                return false;
            }

            object value = null;

            switch (param.StorageType)
            {
                case StorageType.Double:
                    Units units = item.Document.GetUnits();
                    var formatOptions = units.GetFormatOptions(param.Definition.GetDataType());
                    value = UnitUtils.ConvertFromInternalUnits(param.AsDouble(), formatOptions.GetUnitTypeId());

                    break;
                case StorageType.ElementId:

                    value = param.AsElementId();

                    break;
                case StorageType.Integer:
                    if (param.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                    {
                        value = (param.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        value = param.AsInteger().ToString();
                    }

                    break;
                case StorageType.None:
                    value = param.AsValueString();
                    break;
                case StorageType.String:
                    value = param.AsString();

                    break;

            }

            string str = value?.ToString() ?? string.Empty;
            return true;



        }

        /// <summary>
        /// Each category bound to the enum value that the document contains gets one list entry in attribute order, and
        /// duplicates are kept.
        /// </summary>
        public static List<Category> GetCategories(this Document doc, SharedParameters sharedParameter)
        {
            var categories = new List<Category>();

            // Reads the Categories array from the value's EnumGuid attribute, so the value must
            // carry that attribute.
            var boundCategories = sharedParameter.GetCategories();
            foreach (var boundCategory in boundCategories)
            {
                // get_Item returns null for a category the document lacks, and that null is
                // skipped.
                var cat = doc.Settings.Categories.get_Item(boundCategory);
                if (cat != null)
                    categories.Add(cat);
            }
            return categories;
        }

        public static List<Category> GetAllAnnotationCategories(this Document doc)
        {
            // Settings.Categories is a non-generic map of the document's top-level categories, so
            // Cast is needed before filtering, and subcategories are not included.
            return doc.Settings.Categories.Cast<Category>().Where(a => a.CategoryType == CategoryType.Annotation).ToList();
        }

        public static List<Category> GetAllModelCategories(this Document doc)
        {
            // Same scan as GetAllAnnotationCategories, keeping only model categories, so
            // annotation, internal and analytical ones are left out.
            return doc.Settings.Categories.Cast<Category>().Where(a => a.CategoryType == CategoryType.Model).ToList();

        }

        /// <summary>
        /// Returns true only when some binding has a definition whose name matches paraName exactly
        /// (ordinal, case-sensitive) and that binding's category set holds boundCategory.
        /// </summary>
        public static bool AlreadyAddedSharedParameter(this Document doc, string paraName, BuiltInCategory boundCategory)
        {


            try
            {
                var map = doc.ParameterBindings;
                var iterator = map.ForwardIterator();

                 bool nameCondition = false;

                // The iterator walks every definition-binding pair in the map, and pairs with
                // other names are skipped before their binding is cast.
                while (iterator.MoveNext())
                {
                    nameCondition = iterator.Key.Name.Equals(paraName);
                    if (!nameCondition)
                        continue;

                    // Instance and type bindings both derive from ElementBinding, so this cast
                    // covers either kind.
                    var elementBinding = iterator.Current as ElementBinding;
                    var categories = elementBinding.Categories;
                    foreach (var entry in categories)
                    {
                        var cat = entry as Category;

                        // Built-in categories have negative ids equal to their enum value, so
                        // OST_Walls (-2000011) matches a category whose Id.Value is -2000011.
                        if (cat.Id.Value.Equals(((long)boundCategory)))
                        {
                            return true;
                        }


                    }
                }

            }
            catch (Exception e)
            {
                // Any exception during the scan is reported as not added, which leads
                // CreateSharedParameter to attempt the binding.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Binds the shared parameter to each of its categories that lacks it yet, creating its
        /// definition in the group when the group has none of that name. Must run inside an open
        /// transaction.
        /// </summary>
        public static void CreateSharedParameter(this Document doc, DefinitionGroup group, SharedParameters sharedParameter)
        {
            // This is the document's live binding map, and Insert and ReInsert below change it
            // directly.
            BindingMap map = doc.ParameterBindings;
            foreach (var boundCategory in sharedParameter.GetCategories())
            {
                // The check runs per category, so a parameter already bound to one category is
                // still processed for the others.
                if (!doc.AlreadyAddedSharedParameter(sharedParameter.GetName(), boundCategory))
                {
                    // The set is built from the document and the enum value, and that set, not
                    // just boundCategory, is what gets bound below.
                    var categories = doc.Application.CreateCategorySet(doc, sharedParameter);
                    // The definition is looked up by name and created only when missing, so
                    // repeated runs reuse the existing group definition and its GUID.
                    var definition = group.Definitions[sharedParameter.GetName()];
                    if (definition == null)
                    {
                        // The data type comes from the attribute's SpecTypeEnum through
                        // GetForgeTypeId, and the GUID from the attribute, so every document
                        // binding this value gets the same shared parameter identity.
                        var options = new ExternalDefinitionCreationOptions(sharedParameter.GetName(), new ForgeTypeId().GetForgeTypeId(sharedParameter.GetAttribute<EnumGuid>().Type));
                        options.Visible = sharedParameter.isVisible();
                        options.GUID = sharedParameter.GetGuid();
                        definition = group.Definitions.Create(options);
                    }

                    // The sub-transaction lets a failed binding roll back on its own without
                    // ending the caller's open transaction.
                    using (var sub = new SubTransaction(doc))
                    {
                        try
                        {
                            sub.Start();
                            switch (sharedParameter.GetBidningType())
                            {
                                case BindingType.Element: break;
                                case BindingType.Instance:
                                    var instanceBinding = doc.Application.Create.NewInstanceBinding(categories);
                                    // Insert returns false when the definition is already bound,
                                    // and ReInsert then replaces the existing binding with this
                                    // one.
                                    if (!map.Insert(definition, instanceBinding))
                                        map.ReInsert(definition, instanceBinding);
                                    break;
                                case BindingType.Type:
                                    var typeBinding = doc.Application.Create.NewTypeBinding(categories);
                                    if (!map.Insert(definition, typeBinding))
                                        map.ReInsert(definition, typeBinding);
                                    break;
                            }
                            sub.Commit();
                        }
                        catch
                        {
                            // After rollback the failure is swallowed, and the method still goes
                            // on to SetVaryBetweenGroupsForDef and the next category.
                            sub.RollBack();
                        }
                    }

                    SetVaryBetweenGroupsForDef(doc, sharedParameter);
                }
            }
        }

        private static void SetVaryBetweenGroupsForDef(Document doc, SharedParameters param)
        {
            

            // Nothing happens unless the EnumGuid attribute allows varying between groups.
            if (param.AllowVaryBetweenGroups())
            {

                var map =doc.ParameterBindings;
                var iterator = map.ForwardIterator();
                while (iterator.MoveNext())
                {
                    var def = iterator.Key;
                    // Only the first binding whose definition name matches is considered, and the
                    // break ends the scan whether or not that definition is an InternalDefinition.
                    if (def.Name == param.GetName())
                    {
                        if (def is InternalDefinition idef)
                        {
                            using (var subTransaction = new SubTransaction (doc))
                            {
                                subTransaction.Start();
                                try
                                {

                                    idef.SetAllowVaryBetweenGroups(doc, true); // Necessary to init property
                                    subTransaction.Commit();

                                }
                                catch(Exception e)
                                {
                                    // A failure rolls back only this sub-transaction and is
                                    // otherwise ignored.
                                    subTransaction.RollBack();
                                }
                            }
                        }
                        break;
                    }
                }

            }

        }

        private static bool IsPlainTextType(SpecTypeEnum type)
        {
            if (type == SpecTypeEnum.Text)
                return true;
            if (type == SpecTypeEnum.Area)
                return true;
            if (type == SpecTypeEnum.Volume)
                return true;
            if (type == SpecTypeEnum.Currency)
                return true;
            if (type == SpecTypeEnum.MassDensity)
                return true;
            if (type == SpecTypeEnum.URL)
                return true;
            if (type == SpecTypeEnum.Material)
                return true;
            if (type == SpecTypeEnum.Image)
                return true;
            return false;

        }
    }
}
