/*
 * Gathers the ids of family instances that AxisCamera.IsZenneRia accepts, and filters id lists by
 * their hidden state in a view. CollectFOXids takes its input from the current UI selection, then
 * from a passed element list, and finally falls back to every matching instance in the model. A
 * picked element is kept if it matches itself; otherwise its family-instance subcomponents that
 * match are kept. The two view helpers then split such ids into those already hidden and those
 * that could still be hidden.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;
using Microsoft.ApplicationInsights;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {


        public static List<ElementId> CollectFOXids(UIDocument _doc, View view, List<Element> SelectedPridaDor = null, string fovidentifier = "FOV")
        {
            IList<ElementId> string_Ids = _doc.Selection.GetElementIds();

            List<ElementId> elementIds = string_Ids.ToList();
            // Every matching instance in the document is listed once up front, and all later
            // lookups search this list. The lookups also assume that view.Document is the same
            // document as _doc.Document.
            var elwithsubcomponents = new FilteredElementCollector(_doc.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList().Where(a => AxisCamera.IsZenneRia(a)).ToList().Select(a => a.Id).ToList();

            List<ElementId> ids = new List<ElementId>();
            // A non-empty UI selection takes priority, and SelectedPridaDor is then ignored even
            // when given.
            if (elementIds.Count > 0)
            {
                foreach (ElementId selectedelid in elementIds)
                {
                    // A selected element that is itself an Zenneria is taken as is. Matching is
                    // by IntegerValue, and selecting the same element twice adds its id twice.
                    var subcomp1 = elwithsubcomponents.Where(a => a.IntegerValue == selectedelid.IntegerValue).FirstOrDefault();

                    if (subcomp1 != null)
                    {
                        ids.Add(subcomp1);
                    }


                    else
                    {
                        // A non-matching pick adds only those ids from GetSubComponentIds that are
                        // family instances and are in the matching list. For example, a host with
                        // three subcomponents, two of them matching, adds two ids.
                        if (view.Document.GetElement(selectedelid) is FamilyInstance AXCam)
                        {
                            foreach (var id in AXCam.GetSubComponentIds().Where(a => _doc.Document.GetElement(a) is FamilyInstance))
                            {
                                var subcomp22 = elwithsubcomponents.Where(a => a.IntegerValue == id.IntegerValue).FirstOrDefault();
                                if (subcomp22 != null)
                                {
                                    ids.Add(subcomp22);
                                }

                            }

                        }
                    }
                }
            }
            else if (SelectedPridaDor != null)
            {
                // The passed elements go through the same match-or-subcomponent test as the
                // selection branch above.
                foreach (var cam in SelectedPridaDor)
                {
                    var subcomp1 = elwithsubcomponents.Where(a => a.IntegerValue == cam.Id.IntegerValue).FirstOrDefault();

                    if (subcomp1 != null)
                    {
                        ids.Add(subcomp1);
                    }


                    else
                    {
                        if (view.Document.GetElement(cam.Id) is FamilyInstance AXCam)
                        {
                            foreach (var id in AXCam.GetSubComponentIds().Where(a => _doc.Document.GetElement(a) is FamilyInstance))
                            {
                                var subcomp22 = elwithsubcomponents.Where(a => a.IntegerValue == id.IntegerValue).FirstOrDefault();
                                if (subcomp22 != null)
                                {
                                    ids.Add(subcomp22);
                                }

                            }

                        }
                    }

                }
            }
            else
            {

                // A null list gives every Zenneria in the model, but an empty non-null list
                // gives an empty result.
                ids = elwithsubcomponents;

            }
            return ids;
        }

        /// <summary>
        /// The same collection as CollectFOXids, with the identifier fixed to "FOV".
        /// </summary>
        public static List<ElementId> CollectFOVids(UIDocument _doc, View view, List<Element> SelectedPridaDor) => CollectFOXids(_doc, view, SelectedPridaDor, "FOV");
        public static void SetElementVisibilty(View view, List<ElementId> elementIds, bool value)
        {

        }

        /// <summary>
        /// Returns, in input order, the ids whose elements are hidden in the view. Each id must
        /// resolve to an element in the view's document.
        /// </summary>
        public static List<ElementId> GetHiddenElementIds(View view, List<ElementId> elementIds)
        {
            ElementId id = new ElementId(-1);
            var hidenelementIds = new List<ElementId>();
            foreach (ElementId id_ in elementIds)
            {
                id = id_;
                if (!view.Document.GetElement(id).IsHidden(view))
                    continue;
                hidenelementIds.Add(id);
            }
            return hidenelementIds;

        }

        /// <summary>
        /// Returns the ids whose elements can be hidden in the view but are still visible there.
        /// For example, given three ids where one is already hidden and one cannot be hidden, only
        /// the third is returned.
        /// </summary>
        public static List<ElementId> GetCanHideElementIds(View view, List<ElementId> elementIds)
        {
            ElementId id = new ElementId(-1);
            var hidenelementIds = new List<ElementId>();
            foreach (ElementId id_ in elementIds)
            {
                id = id_;
                var selement = view.Document.GetElement(id);
                if (!selement.CanBeHidden(view))
                    continue;
                if (!selement.IsHidden(view))
                {
                    hidenelementIds.Add(id);
                }
            }
            return hidenelementIds;

        }



    }
}
