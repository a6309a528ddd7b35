/*
 * Gathers ids of family instances whose type name equals an identifier and sorts element ids by
 * their hidden state in a view. CollectFOXids picks its source in a fixed order: the document's
 * current UI selection, then the passed element list, and otherwise every matching instance in the
 * document. For each selected element that is not a match itself, it looks through the element's
 * nested sub-components for matching instances. CollectFOVids calls it with the identifier fixed
 * to "FOV", and GetHiddenElementIds and GetCanHideElementIds filter any id list against a view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelteDex.PridaDor.CoreFunctions;
using PelteDex.AxisFields.Functions;
using PelteDex.CommonFunctions;
using PelteDex.Utilities;
using TelnoBex.RevitFunctions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;
using Floor = Autodesk.Revit.DB.Floor;


namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Returns the ids in the order the selected elements are visited, and returns an empty
        /// list if nothing matches. Ids are not de-duplicated: if both a host and its matching
        /// sub-component are selected, the sub-component's id is added twice.
        /// </summary>
        public static List<ElementId> CollectFOXids(UIDocument _doc, View view, List<Element> SelectedPridaDor = null,
            string fovidentifier = "FOV")
        {
            // Define the FOV identifiers
            List<ElementId> foceFilledRegionIds = new List<ElementId>();
            var selectedIds = _doc.Selection.GetElementIds().ToList();
            // Searches the whole document rather than only the given view, and compares the type
            // name exactly and case-sensitively. Every id returned by the method comes from this
            // list.
            var foxInstanceIds = new FilteredElementCollector(_doc.Document)
                .OfClass(typeof(FamilyInstance))
                .Cast<FamilyInstance>()
                .ToList()
                .Where(instance => instance.Symbol.Name == fovidentifier)
                .Select(a => a.Id).ToList();
            // Check if any elements are selected
            if (selectedIds.Count > 0)
            {
                // process selection
                foreach (ElementId selectedId in selectedIds)
                {
                    // Matches by numeric id value, so the id added is the one taken from
                    // foxInstanceIds, not the selection's own ElementId object.
                    var matchedId = foxInstanceIds.Where(a => a.IntegerValue == selectedId.IntegerValue).FirstOrDefault();

                    // The selected element is a FOX instance. Collect the corresponding FOV.
                    if (matchedId != null)
                    {
                        foceFilledRegionIds.Add(matchedId);
                        continue;
                    }
                    else
                    {
                        // Check if the selected element is a camera
                        FamilyInstance selectedFamilyInstance =
                            view.Document.GetElement(selectedId) as FamilyInstance;
                        if (selectedFamilyInstance != null)
                        {
                            // A selected element that is a matching instance itself was handled
                            // above, so only hosts reach this point, and only their nested
                            // components are checked, not the host's own type name.
                            ICollection<ElementId> subComponentIds = selectedFamilyInstance.GetSubComponentIds();

                            // Sub-components that are not family instances give null through the
                            // ?. operator and are dropped, because null never equals the
                            // identifier.
                            var fovIdsInSelectedAXIS =
                                subComponentIds.Where(a => (view.Document.GetElement(a) as FamilyInstance)?.Symbol.Name == fovidentifier);

                            foreach (var item in fovIdsInSelectedAXIS)
                            {
                                // A sub-component id is added only if the document-wide collector
                                // also found it.
                                var matched = foxInstanceIds
                                    .Where(a => a.IntegerValue.Equals(item.IntegerValue)).FirstOrDefault();

                                if (matched != null)
                                    foceFilledRegionIds.Add(matched);
                            }
                        }
                    }
                }
            }
            // filter selected elements
            else if (SelectedPridaDor != null)
            {
                // The passed-in list is used only when the document has no current selection, so
                // an active selection always takes precedence over SelectedPridaDor.
                foreach (var selectedAXIS in SelectedPridaDor)
                {
                    // Same lookup as for the UI selection, using each passed element's Id.
                    var matchedId = foxInstanceIds.Where(a => a.IntegerValue == selectedAXIS.Id.IntegerValue).FirstOrDefault();

                    // The selected element is a FOX instance. Collect the corresponding FOV.
                    if (matchedId != null)
                    {
                        foceFilledRegionIds.Add(matchedId);
                        continue;
                    }
                    else
                    {
                        // Check if the selected element is a camera
                        FamilyInstance selectedFamilyInstance =
                            view.Document.GetElement(selectedAXIS.Id) as FamilyInstance;
                        if (selectedFamilyInstance != null)
                        {
                            ICollection<ElementId> subComponentIds = selectedFamilyInstance.GetSubComponentIds();

                            var fovIdsInSelectedAXIS =
                                subComponentIds.Where(a => (view.Document.GetElement(a) as FamilyInstance)?.Symbol.Name == fovidentifier);

                            foreach (var item in fovIdsInSelectedAXIS)
                            {
                                var matched = foxInstanceIds
                                    .Where(a => a.IntegerValue.Equals(item.IntegerValue)).FirstOrDefault();

                                if (matched != null)
                                    foceFilledRegionIds.Add(matched);
                            }
                        }
                    }
                }
            }
            // process all fovs
            else
            {
                // Uses the collector's list directly, so with no selection and no passed list the
                // result holds every matching instance in the document.
                foceFilledRegionIds = foxInstanceIds;
            }

            return foceFilledRegionIds;
        }

        public static List<ElementId> CollectFOVids(UIDocument _doc, View view,
            List<Element> SelectedPridaDor)
        {
            // Passes the passed element list through unchanged, so a current UI selection still
            // takes precedence over it.
            return CollectFOXids(_doc, view, SelectedPridaDor, fovidentifier: "FOV");
        }

        public static void SetElementVisibilty(View view, List<ElementId> elementIds, bool value)
        {           
        }

        /// <summary>
        /// Keeps the ids whose element is currently hidden in the view, in input order.
        /// </summary>
        public static List<ElementId> GetHiddenElementIds(View view, List<ElementId> elementIds)
        {
            ElementId ids = new ElementId(-1);
            List<ElementId> tmp = new List<ElementId>();
            foreach (ElementId id in elementIds)
            {
                ids = id;
                if (!view.Document.GetElement(ids).IsHidden(view)) continue;
                tmp.Add(ids);
            }

            return tmp;
        }


        /// <summary>
        /// Keeps only ids that the view could hide and that are still visible, so the result lists
        /// elements that are candidates for hiding. For example, with A hidden, B visible and
        /// hideable, and C not hideable, the result is [B].
        /// </summary>
        public static List<ElementId> GetCanHideElementIds(View view, List<ElementId> elementIds)
        {
            ElementId ids = new ElementId(-1);
            List<ElementId> tmp = new List<ElementId>();
            foreach (ElementId id in elementIds)
            {
                ids = id;
                var _obj = view.Document.GetElement(ids);
                if (!_obj.CanBeHidden(view)) continue;

                if (!_obj.IsHidden(view))
                {
                    tmp.Add(ids);
                }
            }

            return tmp;
        }
    }
}
