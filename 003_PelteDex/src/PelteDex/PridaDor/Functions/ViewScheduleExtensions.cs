using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Provides a collection of static methods for working with and organizing Autodesk.Revit.DB.ViewSchedule objects.
    /// </summary>
    public static class ViewScheduleExtensions
    {
        /// <summary>
        /// Returns a collection of ElementIds that are included in the specified view schedule.
        /// </summary>
        /// <param name="viewSchedule">The view schedule to inspect.</param>
        /// <returns>A list of ElementIds contained within the view schedule.</returns>
        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule)
        {
            // A collector scoped to a schedule's id returns the elements the schedule lists,
            // including ones hidden by its filters being excluded. Element types are left out, so
            // only instances are returned.
            if (viewSchedule.IsTemplate)
            {
                return new List<ElementId>();
            }
            Document doc = viewSchedule.Document;
            FilteredElementCollector collector = new FilteredElementCollector(doc, viewSchedule.Id);
            // The result is a materialized collection, so later model changes are not reflected.
            ICollection<ElementId> elementIds = collector.WhereElementIsNotElementType().ToElementIds();
            return elementIds;
        }
        /// <summary>
        /// Returns a collection of ElementIds that belong to the specified categories in the given view schedule.
        /// </summary>
        /// <param name="viewSchedule">The view schedule to inspect.</param>
        /// <param name="bics">A list of BuiltInCategories to filter the results.</param>
        /// <returns>A list of ElementIds matching the specified categories in the view schedule.</returns>
        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule, List<BuiltInCategory> bics)
        {
            IEnumerable<ElementId> a;
            // A template schedule lists no elements and cannot scope a collector, so an empty list
            // is returned for it.
            if (viewSchedule.IsTemplate)
            {
                a = new List<ElementId>();
            }
            else
            {
                Document document = viewSchedule.Document;
                FilteredElementCollector filteredElementCollector = new FilteredElementCollector(document, viewSchedule.Id);
                // Category ids are built from BuiltInCategory values, so they match Category.Id
                // directly. An empty bics list yields no ids.
                List<ElementId> elementIds = (from t in bics
                                              select new ElementId(t)).ToList<ElementId>();
                // Deferred query: the filtering runs each time the result is enumerated, and
                // elements without a category are skipped. Contains on a list is linear per
                // element, which is fine for a few categories.
                a = from t in filteredElementCollector.WhereElementIsNotElementType()
                    where t.Category != null && elementIds.Contains(t.Category.Id)
                    select t.Id;
            }
            return a;
        }
    }
}
