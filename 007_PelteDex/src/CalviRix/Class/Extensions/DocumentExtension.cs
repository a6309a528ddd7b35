/*
 * Extension methods on a Revit Document for checking whether an element carries a given parameter
 * and for binding shared parameters described by a SharedParameters enum value.
 * CreateSharedParameter does the binding work. For each category listed on the enum's attribute it
 * skips categories already bound (AlreadyAddedSharedParameter), finds or creates the definition in
 * the supplied group, binds it inside a SubTransaction, then calls SetAllowVaryAcrossGroup, which
 * consults ValidForAllowVaryBetweenGroups. Both SubTransaction users need the caller to already
 * hold an open Transaction on the document, since a SubTransaction can only start inside one. The
 * HasParameter overloads differ only in how the parameter is looked up: by name, Definition, GUID
 * or BuiltInParameter.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CalviRix.Class.Enums;

namespace CalviRix.Class.Extensions
{
    public static class DocumentExtension
    {
        #region BIP
        /// <summary>
        /// Looks the parameter up by name through LookupParameter, which returns the first match
        /// when several parameters share a name. Throws when the id resolves to no element, returns
        /// false when the element has no such parameter, and otherwise returns true whatever the
        /// parameter's storage type or value.
        /// </summary>
        public static bool HasParameter(this Document revitDoc, ElementId id, string parameterName)
        {
            Element elem = revitDoc.GetElement(id);
            if (elem == null)
            {
                throw new Exception(string.Format(k.jv(991011549), id));
            }

            Parameter para = elem.LookupParameter(parameterName);
            if (para == null)
            {
                return false;
            }

            object paraValue = null;
            // Reads the value in a form suited to its storage type: doubles are converted from
            // Revit internal units into the document's display units for that unit type, Yes/No
            // integers become "True" or "False", other integers their decimal text.
            switch (para.StorageType)
            {
                case StorageType.Double:
                    FormatOptions format = elem.Document.GetUnits().GetFormatOptions(para.Definition.UnitType);
                    paraValue = UnitUtils.ConvertFromInternalUnits(para.AsDouble(), format.DisplayUnits);
                    break;
                case StorageType.ElementId:
                    paraValue = para.AsElementId();
                    break;
                case StorageType.Integer:
                    if (para.Definition.ParameterType == ParameterType.YesNo)
                    {
                        paraValue = (para.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        paraValue = para.AsInteger().ToString();
                    }
                    break;
                case StorageType.None:
                    paraValue = para.AsValueString();
                    break;
                case StorageType.String:
                    paraValue = para.AsString();
                    break;
            }

            string paraText = paraValue?.ToString() ?? string.Empty;

            return true;
        }

        /// <summary>
        /// Resolves each BuiltInCategory listed on the enum value's EnumGuid attribute to the
        /// document's Category object, keeping the attribute's order and any duplicates. The value
        /// must carry an EnumGuid attribute, otherwise reading its Categories fails on null.
        /// </summary>
        public static List<Category> GetCategories(this Document doc, SharedParameters sharedParameter)
        {
            List<Category> lstCategory = new List<Category>();
            foreach (BuiltInCategory bic in sharedParameter.GetCategories())
            {
                Category cat = doc.Settings.Categories.get_Item(bic);
                lstCategory.Add(cat);
            }

            return lstCategory;
        }
        #endregion
        #region Shared Parameter

        /// <summary>
        /// Same element, null and return rules as the name-based overload, but the lookup goes
        /// through the Definition, so the match does not depend on the parameter's name.
        /// </summary>
        public static bool HasParameter(this Document revitDoc, ElementId id, Definition def)
        {
            Element elem = revitDoc.GetElement(id);
            if (elem == null)
            {
                throw new Exception(string.Format(k.jv(991011549), id));
            }

            Parameter para = elem.get_Parameter(def);
            if (para == null)
            {
                return false;
            }

            object paraValue = null;
            switch (para.StorageType)
            {
                case StorageType.Double:
                    FormatOptions format = elem.Document.GetUnits().GetFormatOptions(para.Definition.UnitType);
                    paraValue = UnitUtils.ConvertFromInternalUnits(para.AsDouble(), format.DisplayUnits);
                    break;
                case StorageType.ElementId:
                    paraValue = para.AsElementId();
                    break;
                case StorageType.Integer:
                    if (para.Definition.ParameterType == ParameterType.YesNo)
                    {
                        paraValue = (para.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        paraValue = para.AsInteger().ToString();
                    }
                    break;
                case StorageType.None:
                    paraValue = para.AsValueString();
                    break;
                case StorageType.String:
                    paraValue = para.AsString();
                    break;
            }

            string paraText = paraValue?.ToString() ?? string.Empty;

            return true;
        }

        /// <summary>
        /// Looks the parameter up by its shared-parameter GUID; a missing element throws, a missing
        /// parameter gives false, otherwise true.
        /// </summary>
        public static bool HasParameter(this Document revitDoc, ElementId id, Guid guid)
        {
            Element elem = revitDoc.GetElement(id);
            if (elem == null)
            {
                throw new Exception(string.Format(k.jv(991011549), id));
            }

            Parameter para = elem.get_Parameter(guid);
            if (para == null)
            {
                return false;
            }

            object paraValue = null;
            switch (para.StorageType)
            {
                case StorageType.Double:
                    FormatOptions format = elem.Document.GetUnits().GetFormatOptions(para.Definition.UnitType);
                    paraValue = UnitUtils.ConvertFromInternalUnits(para.AsDouble(), format.DisplayUnits);
                    break;
                case StorageType.ElementId:
                    paraValue = para.AsElementId();
                    break;
                case StorageType.Integer:
                    if (para.Definition.ParameterType == ParameterType.YesNo)
                    {
                        paraValue = (para.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        paraValue = para.AsInteger().ToString();
                    }
                    break;
                case StorageType.None:
                    paraValue = para.AsValueString();
                    break;
                case StorageType.String:
                    paraValue = para.AsString();
                    break;
            }

            string paraText = paraValue?.ToString() ?? string.Empty;

            return true;
        }

        /// <summary>
        /// Looks up a built-in parameter by its BuiltInParameter id, with the same element, null
        /// and return rules as the other overloads.
        /// </summary>
        public static bool HasParameter(this Document revitDoc, ElementId id, BuiltInParameter bip)
        {
            Element elem = revitDoc.GetElement(id);
            if (elem == null)
            {
                throw new Exception(string.Format(k.jv(991011549), id));
            }

            Parameter para = elem.get_Parameter(bip);
            if (para == null)
            {
                return false;
            }

            object paraValue = null;
            switch (para.StorageType)
            {
                case StorageType.Double:
                    FormatOptions format = elem.Document.GetUnits().GetFormatOptions(para.Definition.UnitType);
                    paraValue = UnitUtils.ConvertFromInternalUnits(para.AsDouble(), format.DisplayUnits);
                    break;
                case StorageType.ElementId:
                    paraValue = para.AsElementId();
                    break;
                case StorageType.Integer:
                    if (para.Definition.ParameterType == ParameterType.YesNo)
                    {
                        paraValue = (para.AsInteger() == 1).ToString();
                    }
                    else
                    {
                        paraValue = para.AsInteger().ToString();
                    }
                    break;
                case StorageType.None:
                    paraValue = para.AsValueString();
                    break;
                case StorageType.String:
                    paraValue = para.AsString();
                    break;
            }

            string paraText = paraValue?.ToString() ?? string.Empty;

            return true;
        }


        #endregion


        /// <summary>
        /// Walks every definition binding in the document and returns true when a definition with
        /// exactly this name (case-sensitive comparison) is bound to the given category. Any
        /// exception during the walk yields false instead of propagating.
        /// </summary>
        public static bool AlreadyAddedSharedParameter(this Document doc, string paraName, BuiltInCategory boundCategory)
        {
            try
            {
                for (var it = doc.ParameterBindings.ForwardIterator(); it.MoveNext();)
                {
                    if (it.Key.Name.Equals(paraName))
                    {
                        foreach (var cat in (it.Current as ElementBinding).Categories)
                        {
                            // Built-in categories have ids equal to their BuiltInCategory integer
                            // value, which is why the category id is compared with the cast enum.
                            if (((Category)cat).Id.IntegerValue.Equals((int)boundCategory)) return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Needs an open Transaction on doc for the SubTransaction below. A failure while binding
        /// one category is rolled back without rethrowing, and the loop moves on to the next
        /// category.
        /// </summary>
        public static void CreateSharedParameter(this Document doc, DefinitionGroup group, SharedParameters sharedParameter)
        {
            BindingMap bindingMap = doc.ParameterBindings;
            foreach (BuiltInCategory bic in sharedParameter.GetCategories())
            {
                // Skips categories this name is already bound to, so calling the method again does
                // not rebind them.
                if (!AlreadyAddedSharedParameter(doc, sharedParameter.GetName(), bic))
                {
                    CategorySet catSet = doc.Application.CreateCategorySet(doc, sharedParameter);

                    //if the definition already exists
                    Definition findDef = group.Definitions.get_Item(sharedParameter.GetName());
                    // Reuses a definition of the same name already in the group; only when none
                    // exists is a new one created with the attribute's parameter type, visibility
                    // and GUID.
                    if (findDef == null)
                    {
                        ExternalDefinitionCreationOptions exDefCreationOpts = new ExternalDefinitionCreationOptions(sharedParameter.GetName(), sharedParameter.GetParameterType()) 
                        { Visible= sharedParameter.isVisible(), GUID = sharedParameter.GetGuid() };
                        findDef = group.Definitions.Create(exDefCreationOpts);
                    }
                    
                    using (SubTransaction sub = new SubTransaction(doc))
                    {
                        try
                        {
                            sub.Start();
                            // A binding type other than Instance or Type binds nothing, yet the
                            // subtransaction still commits.
                            if (sharedParameter.GetBidningType() == BindingType.Instance)
                            {
                                InstanceBinding instBinding = doc.Application.Create.NewInstanceBinding(catSet);
                                // Insert returns false when the definition is already present in
                                // the map; ReInsert then replaces that binding with this category
                                // set and parameter group.
                                if (!bindingMap.Insert(findDef, instBinding, sharedParameter.GetBuiltInParameterGroup()))
                                    bindingMap.ReInsert(findDef, instBinding, sharedParameter.GetBuiltInParameterGroup());
                            }
                            else if (sharedParameter.GetBidningType() == BindingType.Type)
                            {
                                TypeBinding typeBinding = doc.Application.Create.NewTypeBinding(catSet);
                                if (!bindingMap.Insert(findDef, typeBinding, sharedParameter.GetBuiltInParameterGroup()))
                                    bindingMap.ReInsert(findDef, typeBinding, sharedParameter.GetBuiltInParameterGroup());
                            }
                            sub.Commit();

                        }
                        catch
                        {
                            sub.RollBack();
                        }
                    }
                    // Runs after the subtransaction, once for each category that was not yet
                    // bound, so the binding it searches for normally exists by then.
                    SetAllowVaryAcrossGroup(doc, sharedParameter);
                }
            }
        }

        /// <summary>
        /// Acts only when the enum's attribute asks for it. Takes the first binding whose
        /// definition name matches, and returns when none is found or that definition is not an
        /// InternalDefinition.
        /// </summary>
        private static void SetAllowVaryAcrossGroup(Document doc, SharedParameters sharedParameter)
        {
            if (sharedParameter.AllowVaryBetweenGroups())
            {
                InternalDefinition newDef = null;
                DefinitionBindingMapIterator it = doc.ParameterBindings.ForwardIterator();
                while (it.MoveNext())
                {
                    Definition def = it.Key;
                    if (def.Name == sharedParameter.GetName())
                    {
                        newDef = def as InternalDefinition;
                        break;
                    }
                }
                if (newDef == null) return;
                using (SubTransaction st = new SubTransaction(doc))
                {
                    try
                    {
                        st.Start();
                        // Type-bound parameters and parameter types not accepted by
                        // ValidForAllowVaryBetweenGroups are left unchanged; the subtransaction
                        // then commits with no change.
                        if(ValidForAllowVaryBetweenGroups(sharedParameter.GetParameterType()) && sharedParameter.GetBidningType() != BindingType.Type)
                            newDef.SetAllowVaryBetweenGroups(doc, true);
                        
                        st.Commit();
                    }
                    catch(Exception)
                    {
                        st.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a fixed set of parameter types for which the vary-between-groups flag is set:
        /// Text, Area, Volume, URL, Material, Image and two types matched by number; every other
        /// type returns false.
        /// </summary>
        private static bool ValidForAllowVaryBetweenGroups(ParameterType Type)
        {
            if(Type == ParameterType.Text)
                return true;

            if (Type == ParameterType.Area)
                return true;

            if (Type == ParameterType.Volume)
                return true;

            // These two types are matched by their raw integer value instead of by enum member
            // name.
            if (( int)Type == 172)
                return true;

            if ((int)Type == 222)
                return true;

            if (Type == ParameterType.URL)
                return true;

            if (Type == ParameterType.Material)
                return true;

            if (Type == ParameterType.Image)
                return true;

            return false;
        }
    }
}
