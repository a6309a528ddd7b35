/*
 * Lists the ids of non-type elements that a schedule view shows, by scoping a
 * FilteredElementCollector to the schedule's view id; the second overload also keeps only elements
 * in the given built-in categories.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public static class ViewScheduleExtensions
    {
        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule)
        {
            return new FilteredElementCollector(viewSchedule.Document, viewSchedule.Id)
                .WhereElementIsNotElementType().ToElementIds();
        }

        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule,
            List<BuiltInCategory> bics)
        {
            var collector = new FilteredElementCollector(viewSchedule.Document, viewSchedule.Id);

            var cats = bics.Select(a => new ElementId(a)).ToList();

            // Elements without a category are dropped before the match; the result is a deferred
            // LINQ query, so the filtering runs when it is enumerated.
            return collector.WhereElementIsNotElementType()
                .Where(a => a.Category != null && cats.Contains(a.Category.Id))
                .Select(a => a.Id);
        }
    }
}
