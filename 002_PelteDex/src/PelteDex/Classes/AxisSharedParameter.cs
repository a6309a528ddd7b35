using CalviRix.Class.Enums;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.Classes {
    
    /// <summary>
    /// Klasa parametru wspólnego zdefiniowanego wewnętrznie.
    /// </summary>
    public class AxisSharedParameter {
        /// <summary>
        /// All settings are given through object initializers such as the one on
        /// AxisAutoUpdateViewName.
        /// </summary>
        public AxisSharedParameter() {
        }

        private string nameVar = "";
        /// <summary>
        /// Nazwa parametru wspólnego.
        /// </summary>
        public string Name {
            get { return nameVar; }
            set { nameVar = value; }
        }

        /// <summary>
        /// Alternatywne nazwy parametru.
        /// </summary>
        public List<string> AlternativeNames { get; set; } = new List<string>();

        private BindingType bindingType;
        /// <summary>
        /// Typ powiazania. Może mieć wartość Instance lub Type.
        /// </summary>
        public BindingType Binding {
            get { return bindingType; }
            set { bindingType = value; }
        }

        /// <summary>
        /// Must be set before Exists or TryAdd is called; a null value makes both return false or
        /// null.
        /// </summary>
        private BuiltInCategory[] categoriesVar;
        /// <summary>
        /// Kateogria lub kategorie do których ma zostać przypisany parametr.
        /// </summary>
        public BuiltInCategory[] Categories {
            get { return categoriesVar; }
            set { categoriesVar = value; }
        }

        private ForgeTypeId parameterTypeVar;
        /// <summary>
        /// Typ parametru wpółdzielonego.
        /// </summary>
        public ForgeTypeId ParameterType {
            get { return parameterTypeVar; }
            set { parameterTypeVar = value; }
        }

        private bool isVaryBetweenGroupsVar = false;
        /// <summary>
        /// Czy parametr będzie miał możliwość rozbieżności w obrębie grupy modelu (czy właściwość będzie zdefiniowana przy każdej instancji, czy będzie wspólna dla wszystkich instancji w grupie modelu)
        /// </summary>
        public bool AllowVaryBetweenGroups {
            get { return isVaryBetweenGroupsVar; }
            set { isVaryBetweenGroupsVar = value; }
        }

        private bool isVisibleVar = true;
        /// <summary>
        /// Widoczny
        /// </summary>
        public bool Visible {
            get { return isVisibleVar; }
            set { isVisibleVar = value; }
        }

        private ForgeTypeId groupVar;
        /// <summary>
        /// W której grupie parametrów ma zostać umieszczony.
        /// </summary>
        public ForgeTypeId Group {
            get { return groupVar; }
            set { groupVar = value; }
        }

        /// <summary>
        /// GUID parametru
        /// </summary>
        public Guid Guid;

        /// <summary>
        /// Metoda sprawdzająca czy parametr wspólny istnieje w projektcie.
        /// </summary>
        /// <param name="doc">Instancja dokumentu w Revit API</param>
        /// <param name="additionalNames">Ewentualne dodatkowe nazwy parametru.</param>
        public bool Exists(Document doc, List<string> additionalNames = null) {
            // Name comes first, then AlternativeNames, then additionalNames; duplicates are
            // harmless because the first matching binding returns.
            List<string> names = new List<string> { Name };
            names.AddRange(AlternativeNames);

            if(additionalNames != null) {
                names.AddRange(additionalNames);
            }
            // Any exception in the search, including a null Categories array or a binding that is
            // not an ElementBinding, makes the method report that the parameter does not exist.
            try {
                // wyszukanie czy istnieje w projekcie
                BindingMap bm = doc.ParameterBindings;

                DefinitionBindingMapIterator it = bm.ForwardIterator();
                while(it.MoveNext()) {
                    foreach(string s in names) {
                        // Names compare with ordinal, case-sensitive equality, so a binding named
                        // with different letter case is not found.
                        if(it.Key.Name.Equals(s)) {
                            ElementBinding eb = it.Current as ElementBinding;
                            CategorySet cs = eb.Categories;
                            bool bF = true;
                            // Every requested category must appear in the binding; with an empty
                            // Categories array any binding whose name matches counts as existing.
                            foreach(BuiltInCategory bic in Categories) {
                                bool b = false;
                                foreach(Category c in cs) {
                                    // Category ids compare as long values against the
                                    // BuiltInCategory number, so only built-in categories can
                                    // match here.
                                    if(c.Id.Value.Equals((long)bic)) {
                                        b = true;
                                        break;
                                    }
                                }
                                if(!b) {
                                    bF = false;
                                    break;
                                }
                            }

                            if(bF) {
                                return true;
                            }
                        }
                    }
                }
            } catch(Exception) {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Metoda dodająca parametr wspólny do pliku wspólnego.
        /// </summary>
        /// <param name="doc">Instancja dokumentu w Revit API.</param>
        /// <param name="defFile">Instancja pliku wpółdzielonego załadowanego do dokumentu.</param>
        /// <param name="defGroup">Grupa w pliku wspólnym, w której ma znaleźć się parametr.</param>
        /// <param name="instanceBidning">Instancja obiektu powiązania parametru ze wskazanymi kategoriami.</param>
        /// <param name="sharedParameter">Instancja parametru wspólnego do dodania.</param>
        public static Definition AddSharedParameter(Document doc, DefinitionFile defFile, DefinitionGroup defGroup,
                                                    InstanceBinding instanceBidning, AxisSharedParameter sharedParameter) {
            // The group is looked up by name in defFile, and a definition already in it is reused
            // by name.
            DefinitionGroup dGroup = defFile.Groups.Where(a => a.Name == defGroup.Name).FirstOrDefault();

            Definition definition = dGroup?.Definitions.Where(a => a.Name == sharedParameter.Name).FirstOrDefault();
            if(definition == null) {
                // sprawdzanie czy istnieje jeśli nie to go dodanie
                ExternalDefinitionCreationOptions edco = new ExternalDefinitionCreationOptions(sharedParameter.Name, sharedParameter.ParameterType) {
                    Visible = true,
                    GUID = sharedParameter.Guid
                };
                definition = defGroup.Definitions.Create(edco);
            }

            // The given instance binding is inserted as passed, without checking whether the
            // parameter is already bound.
            BindingMap bm = doc.ParameterBindings;
            bm.Insert(definition, instanceBidning, sharedParameter.Group);

            // The map is iterated after Insert so the new entry can be reached as an
            // InternalDefinition; its first entry with a matching name is the one updated.
            BindingMap bM = doc.ParameterBindings;
            DefinitionBindingMapIterator it = bM.ForwardIterator();
            while(it.MoveNext()) {
                Definition d = it.Key;
                if(d.Name == sharedParameter.Name) {
                    InternalDefinition internalDefition = it.Key as InternalDefinition;
                    try {
                        internalDefition.SetAllowVaryBetweenGroups(doc, true);
                    } catch { }
                    break;
                }
            }
            return definition;
        }

        /// <summary>
        /// Metoda próbująca dodać parametr do pliku wspólnego modelu w ramach transakcji w grupie transakcji.
        /// </summary>
        /// <param name="doc">Instancja aktualnego dokumentu w Revit API.</param>
        /// <param name="file">Instancja pliku wspólnego projektu w Revit API.</param>
        /// <param name="group">Nazwa grupy pliku wspólnego, w której znajdzie sie parametr jeśli nie istnieje w pliku tworzona jest nowa grupa o podanej nazwie.</param>
        /// <param name="transactionGroup">Instancja grupy transakcji w ramach których nastąpi dodanie parametru do pliku wspólnego w Revit API.</param>
        public Definition TryAdd(Document doc, DefinitionFile file, string group, TransactionGroup transactionGroup) {
            // The group must be open, because the inner transaction is committed into it and its
            // name carries the parameter name.
            if(!transactionGroup.HasStarted() || transactionGroup.HasEnded()) {
                throw new Exception("Nie rozpoczeta transakcja.");
            }
            Definition d = null;
            // Revit allows model changes only inside an open transaction, so this overload opens
            // one.
            using(Transaction t = new Transaction(doc, "Dodanie parametru wspólnego " + Name)) {
                t.Start();
                d = TryAdd(doc, file, group);
                t.Commit();
            }
            return d;
        }

        /// <summary>
        /// Metoda próbująca dodać parametr do pliku wspólnego modelu w ramach transakcji w transakcji.
        /// </summary>
        /// <param name="doc">Instancja aktualnego dokumentu w Revit API.</param>
        /// <param name="file">Instancja pliku wspólnego projektu w Revit API.</param>
        /// <param name="group">Nazwa grupy pliku wspólnego, w której znajdzie sie parametr jeśli nie istnieje w pliku tworzona jest nowa grupa o podanej nazwie.</param>
        /// <param name="transaction">Instancja transakcji w Revit API.</param>
        public Definition TryAdd(Document doc, DefinitionFile file, string group, Transaction transaction) {
            // A SubTransaction can only be started inside a running Transaction, which is why the
            // state is checked first.
            if(!transaction.HasStarted() || transaction.HasEnded()) {
                throw new Exception("Nie rozpoczeta transakcja.");
            }
            Definition d = null;
            using(SubTransaction sT = new SubTransaction(doc)) {
                sT.Start();
                d = TryAdd(doc, file, group);
                sT.Commit();
            }
            return d;
        }

        /// <summary>
        /// Metoda próbująca dodać parametr do pliku wspólnego modelu.
        /// </summary>
        /// <param name="doc">Instancja aktualnego dokumentu w Revit API.</param>
        /// <param name="file">Instancja pliku wspólnego projektu w Revit API.</param>
        /// <param name="group">Nazwa grupy pliku wspólnego, w której znajdzie sie parametr jeśli nie istnieje w pliku tworzona jest nowa grupa o podanej nazwie.</param>
        public Definition TryAdd(Document doc, DefinitionFile file, string group) {
            Definition definition = null;
            try {
                // wyszukanie czy istnieje w projekcie
                bool isExist = Exists(doc);

                if(isExist) {
                    definition = file.Groups.Where(a => a.Name == group)
                    .FirstOrDefault()?.Definitions.Where(a => a.Name == Name).FirstOrDefault();
                    return definition;
                }

                // jeżeli nie istnieje to szukanie w pliku współdzielonym
                // sprawdzanie czy istnieje taka grupa jeżeli nie to jej dodanie
                DefinitionGroups defGroups = file.Groups;
                DefinitionGroup dGroup = defGroups.Where(a => a.Name == group)
                    .FirstOrDefault();
                // A failed group creation is swallowed, so dGroup stays null and the next lookup
                // throws, which the outer catch turns into a null result.
                if(dGroup == null) {
                    try {
                        dGroup = defGroups.Create(group);
                    } catch(Exception) {
                    }
                }
                // sprawdzanie czy istnieje parametr jeżeli nie to go dodanie
                definition = dGroup.Definitions.Where(a => a.Name == Name).FirstOrDefault();
                if(definition == null) {
                    ExternalDefinitionCreationOptions edco = new ExternalDefinitionCreationOptions(Name, ParameterType) {
                        Visible = true,
                        GUID = Guid
                    };
                    definition = dGroup.Definitions.Create(edco);
                }
                // przypisanie do kategorii
                BindingMap bm = doc.ParameterBindings;
                Binding binding = null;
                // doc.Settings.Categories indexed by BuiltInCategory yields the document category;
                // an id with no category in the document fails the Insert and ends in the outer
                // catch.
                CategorySet categorySet = new CategorySet();
                foreach(BuiltInCategory bic in Categories) {
                    categorySet.Insert(doc.Settings.Categories[bic]);
                }

                // For any BindingType other than Instance or Type, binding stays null and the
                // Insert below fails into the outer catch.
                if(Binding == BindingType.Instance) {
                    binding = new InstanceBinding(categorySet);
                } else if(Binding == BindingType.Type) {
                    binding = new TypeBinding(categorySet);
                }

                // Exists is false also when the name is bound to only some of the categories;
                // Insert then fails and ReInsert binds the full set.
                if (!bm.Insert(definition, binding, Group))
                    bm.ReInsert(definition, binding, Group);

                // The binding map is read again after Insert so that the new entry can be reached
                // as an InternalDefinition, which is what SetAllowVaryBetweenGroups needs.
                BindingMap bM = doc.ParameterBindings;
                DefinitionBindingMapIterator it = bM.ForwardIterator();
                while(it.MoveNext()) {
                    Definition d = it.Key;
                    if(d.Name == Name) {
                        InternalDefinition internalDefition = it.Key as InternalDefinition;
                        // Failures here are ignored so that a binding already in place is still
                        // returned.
                        try {
                            internalDefition.SetAllowVaryBetweenGroups(doc, true);
                        } catch { }
                        break;
                    }
                }
            } catch(Exception) {
                definition = null;
            }
            return definition;
        }

        /// <summary>
        /// Each read of this property builds a new instance, so callers may change it freely
        /// without affecting later reads.
        /// </summary>
        public static AxisSharedParameter AxisAutoUpdateViewName => new AxisSharedParameter {
            Name = "AXIS_FL_AktualizujNazweWidoku",
            Guid = new Guid("ada5e783-b5c9-409b-924b-120601926b48"),
            ParameterType = SpecTypeId.Boolean.YesNo,
            Binding = BindingType.Instance,
            Group = GroupTypeId.Text,
            AllowVaryBetweenGroups = true,
            Visible = true,
            Categories = new BuiltInCategory[] { BuiltInCategory.OST_SecurityDevices }
        };
    }
}
