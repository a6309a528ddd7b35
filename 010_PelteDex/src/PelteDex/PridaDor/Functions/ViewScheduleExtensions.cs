using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public static class ViewScheduleExtensions
    {
        /// <summary>
        /// Returns every non-type element the schedule shows, of any category.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule)
        {
            Document doc = viewSchedule.Document;

            // Create an elements collector based on the current schedule
            var collector = new FilteredElementCollector(doc, viewSchedule.Id);

            // Exclude element types 
            ICollection<ElementId> ids = collector.WhereElementIsNotElementType().ToElementIds();

            var test = ids;

            return test;
        }

        // returns only the element IDs that have been added to the schedule using BuiltInCategory when specified
        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule, List<BuiltInCategory> bics)
        {
            Document doc = viewSchedule.Document;

            // Passing the schedule's id limits the collector to elements the schedule shows, not
            // the whole document.
            var collector = new FilteredElementCollector( doc, viewSchedule.Id );         

            List<ElementId> catIds = bics.Select(bic => new ElementId(bic)).ToList();

            // Lazy query: the collector is read only when the caller enumerates, so each
            // enumeration reruns it. Elements with no category are skipped, and an empty bics list
            // yields nothing.
            var test = collector.WhereElementIsNotElementType().Where(e => e.Category != null && catIds.Contains(e.Category.Id)).Select(e => e.Id);
            return test;
        }
    }
}
