using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.FenbeVos.Functions
{
    /// <summary>
    /// Helpers that read which elements a schedule lists, by collecting from the schedule view
    /// itself.
    /// </summary>
    public static class ViewScheduleExtensions
    {
        /// <summary>
        /// Get all the elements <see cref="ElementId"/>s in a schedule. Ignoring ElementType categories.
        /// </summary>
        /// <param name="viewSchedule">The schedule to get the element ids from.</param>
        /// <returns>An enumerable collection of elements <see cref="ElementId"/>s.</returns>
        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule)
        {
            var doc = viewSchedule.Document;
            // Scoping the collector to the schedule's id limits results to elements the schedule
            // shows, with element types excluded. ToElementIds runs the query at once.
            FilteredElementCollector filteredElementColector = new FilteredElementCollector(doc, viewSchedule.Id);
            var viewScheduleElements = filteredElementColector.WhereElementIsNotElementType();
            return viewScheduleElements.ToElementIds();
        }

        /// <summary>
        /// Get all the elements <see cref="ElementId"/>s in a schedule. Filtered for specific categories.
        /// </summary>
        /// <param name="viewSchedule">The schedule to get the element ids from.</param>
        /// <param name="bics">The categories to only include</param>
        /// <returns>An enumerable collection of elements <see cref="ElementId"/>s.</returns>
        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule, List<BuiltInCategory> bics)
        {
            Document doc = viewSchedule.Document;
            IEnumerable<ElementId> viewScheduleElementIds;

            // Templates get an empty list, and no collector is built for them.
            if(viewSchedule.IsTemplate)
            {
                viewScheduleElementIds = new List<ElementId>();
            }
            else
            {
                FilteredElementCollector filteredElementColector = new FilteredElementCollector(doc, viewSchedule.Id);
                // An empty bics list yields no ids. Elements without a category are skipped before
                // Category.Id is read.
                List<ElementId> bicIds = bics.Select(a => new ElementId(a)).ToList();
                var viewScheduleElements = filteredElementColector.WhereElementIsNotElementType().Where(a => a.Category != null && bicIds.Contains(a.Category.Id));
                // Where and Select are deferred, so the collector runs each time the result is
                // enumerated, not here.
                viewScheduleElementIds = viewScheduleElements.Select(a => a.Id);
            }
            
            return viewScheduleElementIds;
        }

    }
}
