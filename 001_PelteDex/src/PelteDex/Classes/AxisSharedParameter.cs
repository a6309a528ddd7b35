/*
 * Describes a Revit shared parameter (name, alternative names, GUID, spec type, binding kind,
 * parameter group and categories) and binds it into a document. Exists walks the document's
 * binding map for a matching name whose binding covers all required categories. The core TryAdd
 * calls Exists first; when nothing matches, it finds or creates the definition group and external
 * definition, binds it to a category set built from Categories, and then tries to make the bound
 * definition vary between groups. The other two TryAdd overloads wrap that core in a Transaction
 * or SubTransaction, so the caller's outer TransactionGroup or Transaction must already be
 * running. AddSharedParameter does the same binding work statically, with a caller-supplied
 * InstanceBinding.
 */
using CalviRix.Class.Enums;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PelteDex.Classes
{
    public class AxisSharedParameter
    {
        /// <summary>
        /// Given to newly created external definitions as their GUID; Exists ignores it and matches
        /// on names only.
        /// </summary>
        public Guid Guid;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> alternativeNames = new List<string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingType binding;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool allowVaryBetweenGroups = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool visible = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BuiltInCategory[] categories;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ForgeTypeId parameterType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ForgeTypeId parameterGroup;

        public AxisSharedParameter() { }

        #region Properties

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public List<string> AlternativeNames
        {
            get
            {
                return alternativeNames;
            }
            set
            {
                alternativeNames = value;
            }
        }

        public BindingType Binding
        {
            get
            {
                return binding;
            }
            set
            {
                binding = value;
            }
        }

        public BuiltInCategory[] Categories
        {
            get
            {
                return categories;
            }
            set
            {
                categories = value;
            }
        }

        public ForgeTypeId ParameterType
        {
            get
            {
                return parameterType;
            }
            set
            {
                parameterType = value;
            }
        }

        public bool AllowVaryBetweenGroups
        {
            get
            {
                return allowVaryBetweenGroups;
            }
            set
            {
                allowVaryBetweenGroups = value;
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public ForgeTypeId Group
        {
            get
            {
                return parameterGroup;
            }
            set
            {
                parameterGroup = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Check if parameter exist in project (based on parameter name)
        /// </summary>
        /// <param name="doc">Revit document</param>
        /// <param name="additionalNames">Additional names to compare</param>
        /// <returns>Succesfully return if exist in project and compare categories - if not exist return false</returns>
        public bool Exists(Document doc, List<string> additionalNames = null)
        {
            // Name is checked first, then the alternative names, then any additional names; a
            // repeated name only repeats the same comparison.
            var namesToCompare = new List<string>
            {
                Name
            };
            namesToCompare.AddRange(AlternativeNames);
            if (additionalNames != null)
            {
                namesToCompare.AddRange(additionalNames);
            }

            // Any exception raised while scanning, such as a binding that is not an ElementBinding
            // or a null Categories array, makes the method report false.
            try
            {
                BindingMap map = doc.ParameterBindings;
                var iterator = map.ForwardIterator();
                iterator.Reset();
                while (iterator.MoveNext())
                {
                    foreach (var name in namesToCompare)
                    {
                        // The comparison is ordinal and case-sensitive, so
                        // "axis_autoupdateviewname" would not match "Axis_AutoUpdateViewName".
                        if (iterator.Key.Name.Equals(name))
                        {
                            var elementBinding = iterator.Current as ElementBinding;
                            var catSet = elementBinding.Categories;
                            // This is a subset test: the binding may carry extra categories. With
                            // Categories {SecurityDevices}, a binding on {SecurityDevices, Doors}
                            // gives true, while one on {Doors} gives false and the scan moves on.
                            // An empty Categories array accepts any name match.
                            var result = true;
                            foreach (var cat in Categories)
                            {
                                var catPresent = false;
                                foreach (Category category in catSet)
                                {
                                    // A BuiltInCategory value is matched against the integer value
                                    // of the category's element id.
                                    if (category.Id.IntegerValue.Equals((int)cat))
                                    {
                                        catPresent = true;
                                        break;
                                    }
                                }
                                if (!catPresent)
                                {
                                    result = false;
                                    break;
                                }
                            }
                            if (result == true)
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
                return false;
            }
        }

        /// <summary>
        /// Looks up defGroup by name in the file and reuses a definition there with the same name;
        /// otherwise it creates one in defGroup with this parameter's Guid. The definition is
        /// inserted with the supplied binding under sharedParameter.Group, and Insert's result is
        /// ignored. The definition is returned even if setting vary-between-groups fails.
        /// </summary>
        public static Definition AddSharedParameter(Document doc, DefinitionFile defFile, DefinitionGroup defGroup, InstanceBinding instanceBinding, AxisSharedParameter sharedParameter)
        {
            var group = defFile.Groups.Where(x => x.Name == defGroup.Name).FirstOrDefault();
            var def = group?.Definitions.Where(x => x.Name == sharedParameter.Name).FirstOrDefault();

            if (def == null)
            {
                var defOpt = new ExternalDefinitionCreationOptions(sharedParameter.Name, sharedParameter.ParameterType)
                {
                    Visible = true,
                    GUID = sharedParameter.Guid
                };
                def = defGroup.Definitions.Create(defOpt);
            }

            BindingMap bindingMap = doc.ParameterBindings;
            bindingMap.Insert(def, instanceBinding, sharedParameter.Group);

            // The binding map's keys are the document's InternalDefinition objects, which
            // SetAllowVaryBetweenGroups needs; only the first key with the same name is changed,
            // and any failure there is swallowed.
            BindingMap bindMap = doc.ParameterBindings;
            var iterator = bindMap.ForwardIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                var key = iterator.Key;
                if (key.Name == sharedParameter.Name)
                {
                    InternalDefinition internalDef = iterator.Key as InternalDefinition;
                    try
                    {
                        internalDef.SetAllowVaryBetweenGroups(doc, true);
                    }
                    catch
                    {

                    }
                    break;
                }
            }

            return def;
        }

        /// <summary>
        /// Try Add parameter to current model
        /// </summary>
        /// <param name="doc">Revit document</param>
        /// <param name="file">Dev fefinition file</param>
        /// <param name="group">Def group</param>
        /// <param name="transactionGroup">Transaction group</param>
        /// <returns>Ok - retrun Definition, Error - null</returns>
        /// <exception cref="Exception"></exception>
        public Definition TryAdd(Document doc, DefinitionFile file, string group, TransactionGroup transactionGroup)
        {
            // Opens a named Transaction inside the caller's running group and commits it, even
            // when the core TryAdd returns null.
            if (!transactionGroup.HasStarted() || transactionGroup.HasEnded()) { throw new Exception("Transaction group has not started or has ended"); }
            Definition returnValue = null;
            using (Transaction transaction = new Transaction(doc, $"Add and edit param {Name}"))
            {
                transaction.Start();
                returnValue = TryAdd(doc, file, group);
                transaction.Commit();
            }
            return returnValue;
        }

        public Definition TryAdd(Document doc, DefinitionFile file, string group, Transaction transaction)
        {
            // Runs the core TryAdd in a SubTransaction, so the caller's Transaction must be
            // started and not yet ended.
            if (!transaction.HasStarted() || transaction.HasEnded()) { throw new Exception("Transaction group has not started or has ended"); }
            Definition returnValue = null;
            using (SubTransaction subTransaction = new SubTransaction(doc))
            {
                subTransaction.Start();
                returnValue = TryAdd(doc, file, group);
                subTransaction.Commit();
            }
            return returnValue;
        }

        public Definition TryAdd(Document doc, DefinitionFile file, string group)
        {
            try
            {
                // When a matching binding already exists, the binding is left untouched. The
                // result is the same-named definition from the file's group, or null if the file
                // lacks that group or definition.
                var exists = Exists(doc);
                if (exists)
                {
                    return (from df in file.Groups where df.Name == @group select df).FirstOrDefault()?.Definitions.Where(x => x.Name == Name).FirstOrDefault();
                }

                var groups = file.Groups;
                // A missing group is created in the definition file; if creation fails
                // definitionGroup stays null and a missing definition then fails, returning null.
                var definitionGroup = groups[group];
                if (definitionGroup == null)
                {
                    try
                    {
                        definitionGroup = groups.Create(group);
                    }
                    catch (Exception err)
                    {
                        var errText = err.Message;
                    }
                }
                // The group is looked up again by name in file.Groups. A same-named definition
                // found there is reused instead of creating one with this Guid.
                var def = (from df in file.Groups where df.Name == @group select df).FirstOrDefault()?.Definitions.Where(x => x.Name == Name).FirstOrDefault();
                if (def == null)
                {
                    var defOpt = new ExternalDefinitionCreationOptions(Name, ParameterType)
                    {
                        Visible = true,
                        GUID = Guid
                    };
                    def = definitionGroup.Definitions.Create(defOpt);
                }
                BindingMap bindingMap = doc.ParameterBindings;
                Binding sharedParameterBinding = null;
                // Each BuiltInCategory is resolved to the document's Category through
                // doc.Settings.Categories.
                CategorySet catSet = new CategorySet();
                foreach (var builtInCategory in Categories)
                {
                    catSet.Insert(doc.Settings.Categories.get_Item(builtInCategory));
                }
                // Only the Instance and Type binding kinds produce a binding object.
                if (Binding == BindingType.Instance)
                {
                    sharedParameterBinding = new InstanceBinding(catSet);
                }
                else if (Binding == BindingType.Type)
                {
                    sharedParameterBinding = new TypeBinding(catSet);
                }

                // Insert returns false when the definition is already bound. ReInsert then
                // replaces that binding with the new category set and group.
                if (!bindingMap.Insert(def, sharedParameterBinding, Group))
                    bindingMap.ReInsert(def, sharedParameterBinding, Group);
                BindingMap bindMap = doc.ParameterBindings;
                var iterator = bindMap.ForwardIterator();
                iterator.Reset();
                while (iterator.MoveNext())
                {
                    var key = iterator.Key;
                    // Matching is by name, so the first bound definition sharing Name is the one
                    // marked as varying between groups.
                    if (key.Name == Name)
                    {
                        InternalDefinition internalDef = iterator.Key as InternalDefinition;
                        try
                        {
                            internalDef.SetAllowVaryBetweenGroups(doc, true);
                        }
                        catch
                        {

                        }
                        break;
                    }
                }
                return def;
            }
            catch (Exception)
            {
                // Any failure returns null. The wrapping overloads still commit whatever changes
                // were made before the failure.
                return null;
            }
        }

        #endregion

        #region Static

        /// <summary>
        /// Each access builds a new instance, so a caller can edit the returned object without
        /// affecting later callers. It describes a yes/no instance parameter on security devices,
        /// placed in the Text group.
        /// </summary>
        public static AxisSharedParameter AxisAutoUpdateViewName => new AxisSharedParameter()
        {
            Name = "Axis_AutoUpdateViewName",
            Guid = new Guid("c9358e0d-d29f-41f0-984a-40fd0e9f7b25"),
            ParameterType = SpecTypeId.Boolean.YesNo,
            Binding = BindingType.Instance,
            Group = GroupTypeId.Text,
            AllowVaryBetweenGroups = true,
            Visible = true,
            Categories = new BuiltInCategory[] {
                BuiltInCategory.OST_SecurityDevices
            }
        };

        #endregion
    }
}
