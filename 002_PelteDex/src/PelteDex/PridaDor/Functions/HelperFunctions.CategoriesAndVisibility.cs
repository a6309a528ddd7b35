/*
 * Classifies category name strings and changes what a Revit view shows. A set of predicates tests
 * a category name against prefixes from StringTable.bwk, ignoring case, and
 * GetUnityTypeFromCategory maps an exact lowercased name onto a UnitType. The view extensions hide
 * or reveal Generic Models subcategories by name prefix, and ShowFieldOfView switches on camera
 * display parameters that read zero. CollectFOXids and its two wrappers gather the ids of visible
 * family instances of a given type from the UI selection, a supplied camera list or the whole
 * document, and the last two methods narrow such id lists to elements already hidden or still
 * hideable. Methods that change the document expect the caller to have a Revit transaction open.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using PelteDex.AxisAlerters.Model;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System;
using System.Xml.Serialization;
using System.Windows.Interop;
using System.Windows;
using PelteDex.PridaDor.Model;
using System.Xml.Linq;
using PelteDex.PridaDor.UI;
using PelteDex.PridaDor.FamilyXml;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Returns true only when category is non-null and starts with the single prefix from
        /// StringTable.bwk, with both sides lowered by ToLower first; a null category reaches the
        /// ?? and gives false. The five predicates below use the same loop with other prefix lists,
        /// and each builds its list anew on every call.
        /// </summary>
        internal static bool StartsWithFirstPrefix(string category)
        {
            foreach (var item in new List<string> { StringTable.bwk(-1962637846) })
            {
                if ((category?.ToLower().StartsWith(item.ToLower()) ?? false))
                    return true;
            }
            return false;
        }

        internal static bool StartsWithSecondPrefix(string category)
        {
            foreach (var item in new List<string> { StringTable.bwk(-1962637852) })
            {
                if ((category?.ToLower().StartsWith(item.ToLower()) ?? false))
                    return true;
            }
            return false;
        }

        internal static bool StartsWithAnyOfSixPrefixes(string category)
        {
            // Any one of the six prefixes is enough; the loop returns at the first match, so the
            // order of the list does not change the result.
            foreach (var item in new List<string> { StringTable.bwk(-1962637835), StringTable.bwk(-1962637882), StringTable.bwk(-1962637865),
                StringTable.bwk(-1962637920), StringTable.bwk(-1962637903), StringTable.bwk(-1962637950) })
            {
                if ((category?.ToLower().StartsWith(item.ToLower()) ?? false))
                    return true;
            }
            return false;
        }

        internal static bool StartsWithAnyOfTwoPrefixes(string category)
        {
            // Same test as above against two prefixes; true if the category starts with either
            // one.
            foreach (var item in new List<string> { StringTable.bwk(-1962637933), StringTable.bwk(-1962637726) })
            {
                if ((category?.ToLower().StartsWith(item.ToLower()) ?? false))
                    return true;
            }
            return false;
        }

        internal static bool StartsWithThirdPrefix(string category)
        {
            foreach (var item in new List<string> { StringTable.bwk(-1962637711) })
            {
                if ((category?.ToLower().StartsWith(item.ToLower()) ?? false))
                    return true;
            }
            return false;
        }

        internal static bool StartsWithFourthPrefix(string category)
        {
            foreach (var item in new List<string> { StringTable.bwk(-1962637757) })
            {
                if ((category?.ToLower().StartsWith(item.ToLower()) ?? false))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a category name to a UnitType by lowering it and checking each list in turn for an
        /// exact, whole-string match; the first list that contains it decides. The list entries are
        /// compared as StringTable.bwk returns them, without lowering, and a null category throws
        /// at ToLower.
        /// </summary>
        public static UnitType GetUnityTypeFromCategory(string category)
        {
            var name = category.ToLower();

            if (new List<string> { StringTable.bwk(-1962637732), StringTable.bwk(-1962637777),
                StringTable.bwk(-1962637775), StringTable.bwk(-1962637820) }.Contains(name))
            {
                return UnitType.Camera;
            }
            else if (new List<string> { StringTable.bwk(-1962651587), StringTable.bwk(-1962637802),
                StringTable.bwk(-1962637573) }.Contains(name))
            {
                return UnitType.CardReader;
            }
            else if (new List<string> { StringTable.bwk(-1962637623), StringTable.bwk(-1962637613),
                StringTable.bwk(-1962637658), StringTable.bwk(-1962637681), StringTable.bwk(-1962637679),
                StringTable.bwk(-1962637467), StringTable.bwk(-1962637494), StringTable.bwk(-1962637476),
                StringTable.bwk(-1962637529) }.Contains(name))
            {
                return UnitType.DoorController;
            }
            else if (new List<string> { StringTable.bwk(-1962637513), StringTable.bwk(-1962637561),
                StringTable.bwk(-1962637552), StringTable.bwk(-1962637337) }.Contains(name))
            {
                return UnitType.MainUnit;
            }
            else if (new List<string> { StringTable.bwk(-1962637321), StringTable.bwk(-1962637352) }.Contains(name))
            {
                return UnitType.NetworkIORelay;
            }
            else if (new List<string> { StringTable.bwk(-1962637405), StringTable.bwk(-1962649728) }.Contains(name))
            {
                return UnitType.NetworkSwitches;
            }
            else if (new List<string> { StringTable.bwk(-1962637388), StringTable.bwk(-1962637409) }.Contains(name))
            {
                return UnitType.PeopleCounter;
            }
            else if (new List<string> { StringTable.bwk(-1962639261), StringTable.bwk(-1962639242),
                StringTable.bwk(-1962639270), StringTable.bwk(-1962639316), StringTable.bwk(-1962639305),
                StringTable.bwk(-1962639334), StringTable.bwk(-1962639124), StringTable.bwk(-1962639105) }.Contains(name))
            {
                return UnitType.RadarDetector;
            }
            else if (new List<string> { StringTable.bwk(-1962639158), StringTable.bwk(-1962639164) }.Contains(name))
            {
                return UnitType.Alerter;
            }
            else if (new List<string> { StringTable.bwk(-1962639147), StringTable.bwk(-1962648292),
                StringTable.bwk(-1962639173), StringTable.bwk(-1962615444) }.Contains(name))
            {
                return UnitType.SensorUnit;
            }
            else if (new List<string> { StringTable.bwk(-1962639224), StringTable.bwk(-1962639206) }.Contains(name))
            {
                return UnitType.Speaker;
            }
            else if (new List<string> { StringTable.bwk(-1962638997), StringTable.bwk(-1962638977) }.Contains(name))
            {
                return UnitType.VideoDecoder;
            }
            else if (new List<string> { StringTable.bwk(-1962639028), StringTable.bwk(-1962639024) }.Contains(name))
            {
                return UnitType.VideoEncodeer;
            }
            else if (new List<string> { StringTable.bwk(-1962639067), StringTable.bwk(-1962639089),
                StringTable.bwk(-1962639086) }.Contains(name))
            {
                return UnitType.NetworkReaders;
            }
            else if (new List<string> { StringTable.bwk(-1962638854), StringTable.bwk(-1962638899) }.Contains(name))
            {
                return UnitType.PagingConsole;
            }
            // A name found in no list, including an empty one, falls back to Camera, so a Camera
            // result does not prove the name was recognised.
            return UnitType.Camera;
        }


        #region View Visibility Extensions
        /// <summary>
        /// Hides, in this view, each Generic Models subcategory whose name begins with one of the
        /// two listed names; for example, a subcategory named "Audio Module Left" matches the
        /// first. The prefix match is case-sensitive.
        /// </summary>
        public static void HideViewVisibilitySubCategories(this View view)
        {
            string[] instanceCategories = new string[] {   "Audio Module", "Camera (Axis Video Module)" };
            // Only subcategories of Generic Models are searched, so subcategories of other
            // categories with the same names keep their visibility.
            var modelCategories = view.Document.Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel);
            foreach (Category cat in modelCategories.SubCategories)
            {
                foreach (var subName in instanceCategories)
                {
                    if (cat.Name.StartsWith(subName))
                    {
                        try
                        {
                            // Subcategories the view cannot hide are skipped, and any exception
                            // from the check or the change is swallowed, so one failing
                            // subcategory does not stop the rest.
                            if (view.CanCategoryBeHidden(cat.Id))
                            {
                                view.SetCategoryHidden(cat.Id, true);
                            }
                        }
                        catch { }
                    }
                }
            }

        }
        /// <summary>
        /// Counterpart of HideViewVisibilitySubCategories with the same names and matching: it
        /// clears the hidden flag on the same subcategories, so after a hide and then a show they
        /// are all visible, whatever their state was before.
        /// </summary>
        public static void ShowViewVisibilitySubCategories(this View view)
        {
            string[] instanceCategories = new string[] { "Audio Module", "Camera (Axis Video Module)" };
            var modelCategories = view.Document.Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel);
            foreach (Category cat in modelCategories.SubCategories)
            {
                foreach (var subName in instanceCategories)
                {
                    if (cat.Name.StartsWith(subName))
                    {
                        try
                        {
                            if (view.CanCategoryBeHidden(cat.Id))
                            {
                                view.SetCategoryHidden(cat.Id, false);
                            }
                        }
                        catch { }
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// Looks up each of five parameter names on the camera element, records each parameter
        /// found with its current integer value, and switches any that reads 0 to 1. The returned
        /// list holds the values read before the change, so a caller can use them to put the
        /// parameters back. Names missing on the element are skipped; if two names resolve to the
        /// same parameter, the second lookup already reads 1 and the parameter is listed twice.
        /// </summary>
        public static List<ParameterDetails> ShowFieldOfView(Document doc, Element AXISCameraElement)
        {
            var list = new List<ParameterDetails>();

            string[] pramArray = new string[5] {
                FamilyParamNames.ShowFOA, FamilyTypeNames.ShowFOA,FamilyParamNames.ShowFOV, FamilyTypeNames.ShowFOV,"ShowFOV"};

            foreach (var pramName in pramArray)
            {
                var parameter = AXISCameraElement.LookupParameter(pramName);
                if (parameter != null)
                {
                    var value = new ParameterDetails()
                    {
                        ShowFieldOfView = parameter.AsInteger(),
                        Parameter = parameter
                    };
                    if (value.ShowFieldOfView == 0)
                    {
                        // Each change runs in its own SubTransaction, which Revit allows only
                        // inside an open Transaction; Regenerate after the commit updates the
                        // document so dependent geometry shows the new value.
                        using (SubTransaction t = new SubTransaction(doc))
                        {
                            t.Start();
                            parameter.Set(1);
                            t.Commit();
                            doc.Regenerate();
                        }
                    }
                    list.Add(value);
                }
            }

            return list;
        }
        /// <summary>
        /// Returns ids of family instances whose Name equals fovidentifier and that are not hidden
        /// in view. The source is chosen in priority order: the UI selection if it is non-empty,
        /// otherwise SelectedAXISCameras if it is not null, otherwise every such instance. A
        /// non-empty selection with no match gives an empty list instead of falling back, as does
        /// an empty, non-null camera list. FamilyInstance.Name is the type name, so the wrappers
        /// below pass type name constants.
        /// </summary>
        public static List<ElementId> CollectFOXids(UIDocument _doc, View view, List<Element> SelectedAXISCameras = null,
            string fovidentifier = "FOV")
        {
            List<ElementId> FOvids = new List<ElementId>();
            // The selection is read once here, and whether it is empty decides which branch below
            // runs.
            var selectedIds = _doc.Selection.GetElementIds().ToList();
            // get all FOV instances
            var familyinstances = new FilteredElementCollector(_doc.Document)
               .OfClass(typeof(FamilyInstance))
               .Cast<FamilyInstance>()
               .ToList()
               .Where(e => !e.IsHidden(view) && e.Name == fovidentifier)
               .Select(e => e.Id).ToList();

            // if there is Selection in UI, use selection
            if (selectedIds.Count > 0)
            {
                // Each selected id is either a matching instance itself, added directly, or a
                // family instance whose nested sub components are searched for matches. If both a
                // camera and its own matching sub component are selected, that id is added twice.
                foreach (var item in selectedIds)
                {
                    // FirstOrDefault yields null when the id is not among the candidates, because
                    // ElementId is a reference type.
                    var id = familyinstances.Where(e => e == item).FirstOrDefault();
                    // if received family instance it self
                    if (id != null)
                        FOvids.Add(id);
                    // if received sub components
                    else
                    {
                        // get the element
                        var camera = view.Document.GetElement(item) as FamilyInstance;
                        // Selected elements that are not family instances add nothing.
                        if (camera != null)
                        {
                            // get it's sub components
                            var cameraSubids = camera.GetSubComponentIds();
                            // in the sub components, get the one that is FOV
                            var subitems = cameraSubids.Where(e => new FilteredElementCollector(view.Document)
                            .OfClass(typeof(FamilyInstance)).ToElementIds().Contains(e));
                            foreach (var subitem in subitems)
                            {
                                // Only sub components that are also in the visible, name-matched
                                // candidate list are kept, so a hidden or differently typed nested
                                // instance is ignored.
                                var subfov = familyinstances.Where(e => e == subitem).FirstOrDefault();
                                if (subfov != null)
                                    FOvids.Add(subfov);
                            }
                        }
                    }
                }
            }
            else
            {
                // Runs only when nothing is selected in the UI, and applies the same
                // direct-or-nested lookup to the supplied camera elements by their ids.
                if (SelectedAXISCameras != null)
                {
                    foreach (var item in SelectedAXISCameras)
                    {
                        var id = familyinstances.Where(e => e == item.Id).FirstOrDefault();
                        // if received family instance it self
                        if (id != null)
                            FOvids.Add(id);
                        // if received sub components
                        else
                        {
                            // get the element
                            var camera = view.Document.GetElement(item.Id) as FamilyInstance;
                            if (camera != null)
                            {
                                // get it's sub components
                                var cameraSubids = camera.GetSubComponentIds();
                                // in the sub components, get the one that is FOV
                                var subitems = cameraSubids.Where(e => new FilteredElementCollector(view.Document)
                                .OfClass(typeof(FamilyInstance)).ToElementIds().Contains(e));
                                foreach (var subitem in subitems)
                                {
                                    var subfov = familyinstances.Where(e => e == subitem).FirstOrDefault();
                                    if (subfov != null)
                                        FOvids.Add(subfov);
                                }
                            }

                        }
                    }
                }
                else
                    FOvids = familyinstances;
            }


            // When neither a selection nor a camera list was given, the list returned is the
            // candidate list built above.
            return FOvids;
        }
        /// <summary>
        /// Collects visible instances of the FamilyTypeNames.FOV5MM type through CollectFOXids,
        /// with the same choice between selection, camera list and whole document.
        /// </summary>
        public static List<ElementId> CollectFOVids(UIDocument _doc, View view, List<Element> SelectedAXISCameras)
        {
            var fovs = CollectFOXids(_doc, view, SelectedAXISCameras, FamilyTypeNames.FOV5MM);
            return fovs;
        }
        /// <summary>
        /// Same as CollectFOVids but for the FamilyTypeNames.FOA25MM type.
        /// </summary>
        public static List<ElementId> CollectFOAids(UIDocument _doc, View view, List<Element> SelectedAXISCameras)
        {
            var foas = CollectFOXids(_doc, view, SelectedAXISCameras, FamilyTypeNames.FOA25MM);
            return foas;
        }
        public static void SetElementVisibilty(View view, List<ElementId> elementIds, bool value)
        {
        }
        /// <summary>
        /// Keeps, in input order, the ids whose elements are hidden in view. An id with no element
        /// makes GetElement return null, so the IsHidden call throws.
        /// </summary>
        public static List<ElementId> GetHiddenElementIds(View view, List<ElementId> elementIds)
        {
            List<ElementId> elements = new List<ElementId>();
            foreach (var eId in elementIds)
            {
                ElementId id = eId;
                Element element = view.Document.GetElement(id);
                if (!element.IsHidden(view))
                    continue;
                elements.Add(id);
            }
            return elements;
        }
    
        /// <summary>
        /// Keeps, in input order, the ids whose elements the view can hide and that are not hidden
        /// yet, so a later hide call would change each of them. Elements already hidden or not
        /// hideable are dropped, and an id with no element throws as in GetHiddenElementIds.
        /// </summary>
        public static List<ElementId> GetCanHideElementIds(View view, List<ElementId> elementIds)
        {
            List<ElementId> elements = new List<ElementId>();
            foreach (var eId in elementIds)
            {
                ElementId id = eId;
                Element element = view.Document.GetElement(id);
                var hide = element.CanBeHidden(view) && !element.IsHidden(view);
                if (hide)
                {
                    elements.Add(id);
                }
            }
            return elements;
        }

    }

}
