// Stand-in for Autodesk.Revit.DB.ScheduleDefinition: what a schedule lists; here its category
// (InvalidElementId for a multi-category schedule).
namespace Autodesk.Revit.DB
{
    public class ScheduleDefinition
    {
        internal ScheduleDefinition() { }

        public ElementId CategoryId { get; internal set; } = ElementId.InvalidElementId;
    }
}
