// Stand-in for Autodesk.Revit.DB.ViewSchedule: a schedule view. Its rows are the model's elements
// of its definition's category (a multi-category schedule lists the family instances of every
// category), less the elements hidden in it; a collector on the schedule's id returns them.
// Model file: { "class": "ViewSchedule", "name": .., "scheduleCategory": "OST_SecurityDevices", "hidden": [..] }
// ("scheduleCategory" left out: multi-category).
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewSchedule : View
    {
        protected internal ViewSchedule() { ViewType = ViewType.Schedule; }

        public ScheduleDefinition Definition { get; } = new ScheduleDefinition();

        public override bool IsElementVisibleInView(ElementId elementId)
        {
            var e = Document?.GetElement(elementId);
            if (e == null || e is ElementType || e.Category == null || IsHidden(elementId)) return false;
            return Definition.CategoryId == ElementId.InvalidElementId ? e is FamilyInstance : e.Category.Id == Definition.CategoryId;
        }

        internal override void ReadExtra(JObject item)
        {
            BuiltInCategory bic;
            if (Category.TryParse((string)item["scheduleCategory"], out bic)) Definition.CategoryId = new ElementId(bic);
        }

        internal override void WriteExtra(JObject item)
        {
            if (Definition.CategoryId != ElementId.InvalidElementId) item["scheduleCategory"] = ((BuiltInCategory)Definition.CategoryId.Value).ToString();
        }
    }
}
