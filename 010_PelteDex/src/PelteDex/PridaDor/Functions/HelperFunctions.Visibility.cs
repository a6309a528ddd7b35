/*
 * Classifies family names and category strings and toggles the visibility of field-of-view related
 * content in a Revit view. The public Hide/Show pair resolves the Generic Model category and
 * passes its subcategory prefixes to private overloads. Those overloads hide or show every
 * matching subcategory. ShowFieldOfView switches FOV-style integer parameters on and reports what
 * each held before. CollectFOVids and CollectFOAids delegate to CollectFOXids, which picks FOV or
 * FOA family instance ids from the current selection, a supplied element list or the whole
 * document. GetHiddenElementIds and GetCanHideElementIds then narrow an id list by each element's
 * hidden state in the view.
 */
using Autodesk.Revit.UI;

namespace PelteDex.PridaDor.Functions
{
    using Autodesk.Revit.DB;
    using PelteDex.Classes;
    using PelteDex.Classes.RevitExtensions;
    using PelteDex.CommonFunctions;
    using DevExpress.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class HelperFunctions
    {
        /// <summary>
        /// Case-insensitive prefix test on the family name; a null name becomes empty and yields
        /// false, while "GeoAxis-360" lowercases to "geoaxis-360" and yields true.
        /// </summary>
        internal static bool IsGeoAxisUnit(string familyName)
        {
            var name = familyName ?? "";
            return new[] { "geoaxis" }.Any(name.ToLower().StartsWith);
        }
        
        /// <summary>
        /// Same prefix test as IsGeoAxisUnit, but for names beginning with "axis-motionlight" in
        /// any letter case.
        /// </summary>
        internal static bool IsAxisMotionLight(string familyName)
        {
            var name = familyName ?? "";
            return new[] { "axis-motionlight" }.Any(name.ToLower().StartsWith);
        }

        /// <summary>
        /// Maps a category label to a UnitType after lowercasing it, so "Radar Detector" becomes
        /// "radar detector" and gives RadarDetector, and "MU" gives MainUnit.
        /// </summary>
        public static UnitType GetUnityTypeFromCategory(string category)
        {
            // Any label not listed in the switch falls through and returns this Camera default.
            var unitType = UnitType.Camera;
            switch (category.ToLower())
            {
                case "camera":
                    unitType = UnitType.Camera;
                    break;
                case "card reader":
                    unitType = UnitType.CardReader;
                    break;
                case "controller":
                    unitType = UnitType.DoorController;
                    break;
                case "mainunit":
                case "mu":
                    unitType = UnitType.MainUnit;
                    break;
                case "nio":
                    unitType = UnitType.NetworkIORelay;
                    break;
                case "peoplecounter":
                    unitType = UnitType.PeopleCounter;
                    break;
                case "radar":
                case "radar detector":
                    unitType = UnitType.RadarDetector;
                    break;
                case "alerter":
                    unitType = UnitType.Alerter;
                    break;
                case "sensor":
                    unitType = UnitType.SensorUnit;
                    break;
                case "speaker":
                    unitType = UnitType.Speaker;
                    break;
                case "videodecoder":
                    unitType = UnitType.VideoDecoder;
                    break;
                case "videoencoder":
                    unitType = UnitType.VideoEncodeer;
                    break;
                case "voipk":
                    unitType = UnitType.NetworkReaders;
                    break;
            }

            return unitType;
        }

        public static void HideViewVisibilitySubCategories(Autodesk.Revit.DB.View view)
        {
            // Only subcategories of Generic Model whose names begin with one of these prefixes are
            // hidden.
            string[] hideIn = { "AXIS", "FOV" };
            var cat = view.Document.Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel);
            HideViewVisibilitySubCategories(view, hideIn, cat);
        }

        public static void ShowViewVisibilitySubCategories(Autodesk.Revit.DB.View view)
        {
            // Uses the same prefixes as the hide method, so a show call reverses exactly the
            // subcategories a hide call affected.
            string[] hideIn = { "AXIS", "FOV" };
            var cat = view.Document.Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel);
            ShowViewVisibilitySubCategories(view, hideIn, cat);
        }

        private static void HideViewVisibilitySubCategories(Autodesk.Revit.DB.View view, string[] hideIn, Category cat)
        {
            foreach (Category category in cat.SubCategories)
            {
                foreach (var item in hideIn)
                {
                    // string.StartsWith here is case-sensitive, so a subcategory named "fov cone"
                    // is not matched by "FOV".
                    if (category.Name.StartsWith(item))
                    {
                        // The exception is swallowed per subcategory so a view that refuses one
                        // change still has the remaining subcategories processed.
                        try
                        {
                            view.SetCategoryHidden(category.Id, true);
                        }
                        catch
                        {
                            //cannot set hide the category for this view
                        }
                    }
                }
            }
        }

        private static void ShowViewVisibilitySubCategories(Autodesk.Revit.DB.View view, string[] hideIn, Category cat)
        {
            foreach (Category category in cat.SubCategories)
            {
                foreach (var item in hideIn)
                {
                    if (category.Name.StartsWith(item))
                    {
                        // As in the hide loop, a failure for one subcategory does not stop the
                        // others from being shown.
                        try
                        {
                            view.SetCategoryHidden(category.Id, false);
                        }
                        catch
                        {
                            //cannot set hide the category for this view
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one entry per listed parameter the element actually has; missing parameter names
        /// are skipped silently.
        /// </summary>
        public static List<ParameterDetails> ShowFieldOfView(Document doc, Element AXISCameraElement)
        {
            List<ParameterDetails> parameters = new List<ParameterDetails>();
            var paramNames = new[] { "FOV", "FOV_A", "FOV_B", "FOV_HoloLens", "FOV_HoloLensPublishing" };
            foreach (var paramName in paramNames)
            {
                var parameter = AXISCameraElement.LookupParameter(paramName);
                if (parameter != null)
                {
                    // The entry stores the value read before any change, so an entry holding 0
                    // marks a parameter this method has just switched to 1.
                    var data = new ParameterDetails
                    {
                        ShowFieldOfView = parameter.AsInteger(),
                        Parameter = parameter,
                    };

                    if (data.ShowFieldOfView == 0)
                    {
                        // A SubTransaction can only start inside an already open Transaction, so
                        // callers must open one before calling this method.
                        using (var t = new SubTransaction(doc))
                        {
                            t.Start();
                            parameter.Set(1);
                            t.Commit();
                            // Regenerate makes the new parameter value take effect in the model
                            // before the next parameter is read or changed.
                            doc.Regenerate();
                        }
                    }

                    parameters.Add(data);
                }
            }

            return parameters;
        }

        /// <summary>
        /// Matches are found by comparing integer id values against all FamilyInstances whose
        /// family name starts with fovidentifier. Matched ids are appended without removing
        /// duplicates.
        /// </summary>
        public static List<ElementId> CollectFOXids(UIDocument _doc, Autodesk.Revit.DB.View view, List<Element> SelectedPridaDor = null, string fovidentifier = "FOV")
        {
            var FOVids = new List<ElementId>();
            var SelectedIds = _doc.Selection.GetElementIds().ToList();
            // The document-wide list is built once and is used to check whether each candidate id
            // belongs to a matching family.
            var FOVIds = new FilteredElementCollector(_doc.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList().Where(i => i.Symbol.FamilyName.StartsWith(fovidentifier)).Select(i => i.Id).ToList();
            // The current selection takes precedence over SelectedPridaDor. With neither, every
            // matching instance in the document is returned.
            if (SelectedIds.Count > 0)
                foreach (var selected in SelectedIds)
                {
                    // A selected element that is itself a matching instance is taken directly, and
                    // its sub-components are not searched.
                    var camType = FOVIds.Where(i => i.IntegerValue == selected.IntegerValue).FirstOrDefault();
                    if (camType != null)
                        FOVids.Add(camType);
                    else
                    {
                        // Otherwise the selected element's nested family instances are searched. A
                        // nested instance is kept only when its element name contains the
                        // identifier and its id is in the document-wide list.
                        var camInstance = view.Document.GetElement(selected) as FamilyInstance;
                        if (camInstance != null)
                        {
                            var subComponents = camInstance.GetSubComponentIds().Where(i =>
                            {
                                // Contains is looser than the StartsWith test used to build the
                                // list, so the FOVIds lookup below still decides the final match.
                                return view.Document.GetElement(i).Name.Contains(fovidentifier);
                            });
                            foreach (var subComponent in subComponents)
                            {
                                var subCameraType = FOVIds.Where(i => i.IntegerValue == subComponent.IntegerValue).FirstOrDefault();
                                if (subCameraType != null)
                                    FOVids.Add(subCameraType);
                            }
                        }
                    }
                }
            else if (SelectedPridaDor != null)
                foreach (var item in SelectedPridaDor)
                {
                    // Repeats the selection logic for the supplied elements, used only when
                    // nothing is selected.
                    var camType = FOVIds.Where(i => i.IntegerValue == item.Id.IntegerValue).FirstOrDefault();
                    if (camType != null)
                        FOVids.Add(camType);
                    else
                    {
                        var camInstance = view.Document.GetElement(item.Id) as FamilyInstance;
                        if (camInstance != null)
                        {
                            var subComponents = camInstance.GetSubComponentIds().Where(i =>
                            {
                                return view.Document.GetElement(i).Name.Contains(fovidentifier);
                            });
                            foreach (var subComponent in subComponents)
                            {
                                var subCameraType = FOVIds.Where(i => i.IntegerValue == subComponent.IntegerValue).FirstOrDefault();
                                if (subCameraType != null)
                                    FOVids.Add(subCameraType);
                            }
                        }
                    }
                }
            else
                FOVids = FOVIds;

            return FOVids;
        }

        public static List<ElementId> CollectFOVids(UIDocument _doc, Autodesk.Revit.DB.View view, List<Element> SelectedPridaDor)
        {
            // Fixes the identifier to "FOV".
            return CollectFOXids(_doc, view, SelectedPridaDor, "FOV");
        }

        public static List<ElementId> CollectFOAids(UIDocument _doc, Autodesk.Revit.DB.View view, List<Element> SelectedPridaDor)
        {
            // Fixes the identifier to "FOA", so only families whose names start with "FOA" are
            // matched.
            return CollectFOXids(_doc, view, SelectedPridaDor, "FOA");
        }


        public static void SetElementVisibilty(Autodesk.Revit.DB.View view, List<ElementId> elementIds, bool value)
        {
        }

        /// <summary>
        /// Keeps, in input order, only the ids whose elements are already hidden in the view.
        /// </summary>
        public static List<ElementId> GetHiddenElementIds(Autodesk.Revit.DB.View view, List<ElementId> elementIds)
        {
            var ids = new List<ElementId>();
            foreach (var id in elementIds)
            {
                var ele = view.Document.GetElement(id);
                if (!ele.IsHidden(view))
                    continue;
                ids.Add(id);
            }
            return ids;
        }
        /// <summary>
        /// Keeps only ids whose elements can be hidden in the view and are not yet hidden. An
        /// element already hidden is therefore excluded even though it can be hidden.
        /// </summary>
        public static List<ElementId> GetCanHideElementIds(Autodesk.Revit.DB.View view, List<ElementId> elementIds)
        {
            var ids = new List<ElementId>();
            foreach (var id in elementIds)
            {
                var ele = view.Document.GetElement(id);
                var canHide = ele.CanBeHidden(view) && !ele.IsHidden(view);
                if (canHide)
                    ids.Add(id);
            }
            return ids;
        }

    }
}
