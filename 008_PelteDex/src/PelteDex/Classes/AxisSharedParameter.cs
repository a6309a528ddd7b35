/*
 * Describes a Revit shared parameter (name, alternative names, data type, binding kind,
 * categories, parameter group, GUID) and installs it into a document. Exists scans the document's
 * parameter bindings for any of the names whose binding covers every configured category. The
 * three-argument TryAdd returns the file's definition if such a binding exists; otherwise it finds
 * or creates the group and definition, binds it to the categories, and enables varying between
 * groups. The two other TryAdd overloads run that inside a new Transaction or SubTransaction, so
 * the caller must already hold the outer one open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalviRix.Class.Enums;
using Autodesk.Revit.DB;

namespace PelteDex.Classes
{
    public class AxisSharedParameter
    {
        private string _name = string.Empty;
        /// <summary>
        /// Also checked by Exists, after Name. The setter stores the caller's list itself.
        /// </summary>
        private List<string> _alternativeNames = new List<string>();
        private BindingType _binding;
        /// <summary>
        /// Must be set before Exists or TryAdd. If it is null, Exists returns false through its
        /// catch and TryAdd returns null.
        /// </summary>
        private BuiltInCategory[] _categories;
        private ParameterType _parameterType;
        private bool _allowVaryBetweenGroups = false;
        private bool _visible = true;
        private BuiltInParameterGroup _group;

        /// <summary>
        /// Becomes the GUID of any external definition that TryAdd or AddSharedParameter creates.
        /// </summary>
        public Guid Guid;

        public AxisSharedParameter()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public List<string> AlternativeNames
        {
            get { return _alternativeNames; }
            set { _alternativeNames = value; }
        }

        public BindingType Binding
        {
            get { return _binding; }
            set { _binding = value; }
        }

        public BuiltInCategory[] Categories
        {
            get { return _categories; }
            set { _categories = value; }
        }

        public ParameterType ParameterType
        {
            get { return _parameterType; }
            set { _parameterType = value; }
        }

        public bool AllowVaryBetweenGroups
        {
            get { return _allowVaryBetweenGroups; }
            set { _allowVaryBetweenGroups = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public BuiltInParameterGroup Group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// Checks names in this order: Name, AlternativeNames, additionalNames. A binding matches
        /// only if its key name is equal, case-sensitive, and its categories include every entry of
        /// Categories. Example: with Categories {Doors, Walls}, a binding on Doors alone fails and
        /// one on Doors, Walls and Floors matches. An empty Categories array matches on the name
        /// alone.
        /// </summary>
        public bool Exists(Document doc, List<string> additionalNames = null)
        {
            List<string> allNames = new List<string>() { Name };
            allNames.AddRange(AlternativeNames);

            if (additionalNames != null)
                allNames.AddRange(additionalNames);

            try
            {
                var iterator = doc.ParameterBindings.ForwardIterator();
                foreach (var name in allNames)
                {
                    // The same iterator is reused for every name, so without Reset each name after
                    // the first would find nothing.
                    iterator.Reset();
                    while (iterator.MoveNext())
                    {
                        if (iterator.Key.Name.Equals(name))
                        {
                            var bindingCategories = (iterator.Current as ElementBinding).Categories;

                            var iteratorBinding = true;

                            foreach (var category in Categories)
                            {
                                var iteratorBindingCheck = false;
                                foreach (Category bindingCategory in bindingCategories)
                                {
                                    // Relies on a built-in category's element id equalling the
                                    // integer value of its BuiltInCategory.
                                    if (bindingCategory.Id.IntegerValue.Equals((int)category))
                                    {
                                        iteratorBindingCheck = true;
                                        break;
                                    }
                                }

                                if (!iteratorBindingCheck)
                                {
                                    iteratorBinding = false;
                                    break;
                                }
                            }

                            if (iteratorBinding)
                                return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception gives false, so TryAdd then goes on to add the parameter.
                return false;
            }

            return false;
        }

        /// <summary>
        /// Looks up the definition by group and parameter name in defFile, and creates it visible
        /// in defGroup if it is not there. It then binds it with the given binding and allows the
        /// first binding of that name to vary between groups.
        /// </summary>
        public static Definition AddSharedParameter(Document doc, DefinitionFile defFile, DefinitionGroup defGroup, InstanceBinding instanceBidning, AxisSharedParameter sharedParameter)
        {
            // Null when either the group or the definition is absent.
            var axisGroup = defFile.Groups.Where(a => a.Name == defGroup.Name).FirstOrDefault()?.Definitions.Where(a => a.Name == sharedParameter.Name).FirstOrDefault();
            if (axisGroup == null)
            {
                var def = new ExternalDefinitionCreationOptions(sharedParameter.Name, sharedParameter.ParameterType)
                {
                    Visible = true,
                    GUID = sharedParameter.Guid
                };
                axisGroup = defGroup.Definitions.Create(def);
            }
            doc.ParameterBindings.Insert(axisGroup, instanceBidning, sharedParameter.Group);

            // Only the first binding whose key has this name is changed.
            var iterator = doc.ParameterBindings.ForwardIterator();
            while (iterator.MoveNext())
            {
                if (iterator.Key.Name == sharedParameter.Name)
                {
                    var inDef = iterator.Key as InternalDefinition;
                    try
                    {
                        inDef.SetAllowVaryBetweenGroups(doc, true);
                    }
                    catch (Exception ex) { }
                    break;
                }
            }
            return axisGroup;
        }

        /// <summary>
        /// Adds the shared parameter to the document in a transaction of the open transaction group
        /// </summary>
        public Definition TryAdd(Document doc, DefinitionFile file, string group, TransactionGroup transactionGroup)
        {
            // Throws unless the group has started and not ended. The new Transaction is committed
            // inside it.
            if (!transactionGroup.HasStarted() || transactionGroup.HasEnded()) throw new Exception("Transaction Group must be open");

            Definition result = null;
            using (var t = new Transaction(doc, "PelteDex Try Add " + Name))
            {
                t.Start();
                result = TryAdd(doc, file, group);
                t.Commit();
            }
            return result;
        }

        public Definition TryAdd(Document doc, DefinitionFile file, string group, Transaction transaction)
        {
            // A SubTransaction can only start inside an open transaction, hence the check.
            if (!transaction.HasStarted() || transaction.HasEnded()) throw new Exception("Transaction must be open");

            Definition result = null;
            using (var t = new SubTransaction(doc))
            {
                t.Start();
                result = TryAdd(doc, file, group);
                t.Commit();
            }
            return result;
        }

        /// <summary>
        /// The result is null if any step throws.
        /// </summary>
        public Definition TryAdd(Document doc, DefinitionFile file, string group)
        {
            try
            {
                if (Exists(doc))
                {
                    // Can be null even though Exists is true, for example when the match came
                    // through an alternative name or the file lacks the group.
                    return file.Groups.Where(a => a.Name == group).FirstOrDefault()?.Definitions.Where(a => a.Name == Name).FirstOrDefault();
                }
                else
                {
                    var groups = file.Groups;
                    DefinitionGroup groupItem;
                    // get_Item returns null for a missing group, so the group is created next.
                    groupItem = groups.get_Item(group);
                    if (groupItem == null)
                    {
                        try
                        {
                            groupItem = groups.Create(group);
                        }
                        catch (Exception e)
                        {
                            string m = e.Message;
                        }
                    }

                    // Searches the file again, so a definition created by an earlier call is
                    // reused rather than duplicated.
                    Definition definition = file.Groups.Where(a => a.Name == group).FirstOrDefault()?.Definitions.Where(a => a.Name == Name).FirstOrDefault();

                    if (definition == null)
                    {
                        var def = new ExternalDefinitionCreationOptions(Name, ParameterType)
                        {
                            Visible = true,
                            GUID = Guid
                        };
                        definition = groupItem.Definitions.Create(def);
                    }

                    Binding binding = null;

                    var bindingMap = doc.ParameterBindings;

                    CategorySet categorySet = new CategorySet();

                    foreach (BuiltInCategory category in Categories)
                    {
                        // Each BuiltInCategory is resolved to the document's Category object.
                        categorySet.Insert(doc.Settings.Categories.get_Item(category));
                    }
                    // If Binding is neither Instance nor Type, binding stays null.
                    if (Binding == BindingType.Instance)
                    {
                        binding = new InstanceBinding(categorySet);
                    }
                    else if (Binding == BindingType.Type)
                    {
                        binding = new TypeBinding(categorySet);
                    }

                    // Insert returns false when the definition is already bound. ReInsert then
                    // replaces that binding with this category set.
                    if (!bindingMap.Insert(definition, binding, Group))
                        bindingMap.ReInsert(definition, binding, Group);

                    // The InternalDefinition is only reachable through the binding map after
                    // insertion. A failure in SetAllowVaryBetweenGroups still ends the search at
                    // the first match.
                    var iterator = doc.ParameterBindings.ForwardIterator();
                    while (iterator.MoveNext())
                    {
                        if (iterator.Key.Name == Name)
                        {
                            var inDef = iterator.Key as InternalDefinition;
                            try
                            {
                                inDef.SetAllowVaryBetweenGroups(doc, true);
                                break;
                            }
                            catch { break; }
                        }
                    }

                    return definition;
                }
            }
            catch (Exception ex)
            {
                // The exception is discarded, so callers see only null.
                return null;
            }
        }

        /// <summary>
        /// Builds a new instance on each read, so changes a caller makes do not affect later reads.
        /// </summary>
        public static AxisSharedParameter AxisAutoUpdateViewName
        {
            get
            {
                var result = new AxisSharedParameter();
                result.Name = "Auto_Update_View_Name";
                result.Guid = new Guid("371F369D-FE62-4FBD-8EAE-14139C36DE22");
                result.ParameterType = ParameterType.YesNo;
                result.Binding = BindingType.Instance;
                result.Group = BuiltInParameterGroup.PG_TEXT;
                result.AllowVaryBetweenGroups = true;
                result.Visible = true;
                result.Categories = new BuiltInCategory[] { BuiltInCategory.OST_SecurityDevices };

                return result;
            }
        }
    }
}
