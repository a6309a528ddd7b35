/*
 * Extension methods that return the ids of non-type elements collected in a Revit schedule's own
 * view, either all of them or only those whose category matches a list of built-in categories.
 * Template schedules always yield an empty list.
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
            if (viewSchedule.IsTemplate)
                return new List<ElementId>();
            return new FilteredElementCollector(viewSchedule.Document, viewSchedule.Id).WhereElementIsNotElementType().ToElementIds();
        }

        public static IEnumerable<ElementId> GetElementIdsInSchedule(this ViewSchedule viewSchedule, List<BuiltInCategory> bics)
        {           
            if (viewSchedule.IsTemplate)
                return new List<ElementId>();
            // Built-in categories become ElementIds so they can be compared with each element's
            // Category.Id, and elements with no category are skipped; the LINQ chain is deferred,
            // so the collector runs only when the result is enumerated.
            var sbics = bics.Select(x => new ElementId(x)).ToList();
            return new FilteredElementCollector(viewSchedule.Document, viewSchedule.Id)
                     .WhereElementIsNotElementType()
                     .Where(x => x.Category != null && sbics.Contains(x.Category.Id))
                     .Select(x => x.Id);
        }
    }
}
