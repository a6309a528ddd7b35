// Stand-in for Autodesk.Revit.DB.ViewPlan: a plan view of a level.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewPlan : View
    {
        protected internal ViewPlan() { ViewType = ViewType.FloorPlan; }

        private PlanViewRange viewRange;
        // A copy, as the host gives: changes apply through SetViewRange.
        public PlanViewRange GetViewRange() { var r = viewRange ?? new PlanViewRange(LevelId); var c = new PlanViewRange(LevelId); foreach (PlanViewPlane pl in System.Enum.GetValues(typeof(PlanViewPlane))) { c.SetLevelId(pl, r.GetLevelId(pl)); c.SetOffset(pl, r.GetOffset(pl)); } return c; }
        public void SetViewRange(PlanViewRange newViewRange) { viewRange = newViewRange; Touch(true); }

        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            var type = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            var level = document.GetElement(levelId) as Level;
            if (type == null || level == null) throw new Autodesk.Revit.Exceptions.ArgumentException("A plan view needs a view family type and a level.");
            var view = new ViewPlan
            {
                ViewType = type.ViewFamily == ViewFamily.CeilingPlan ? ViewType.CeilingPlan : type.ViewFamily == ViewFamily.AreaPlan ? ViewType.AreaPlan : type.ViewFamily == ViewFamily.StructuralPlan ? ViewType.EngineeringPlan : ViewType.FloorPlan,
                TypeId = viewFamilyTypeId,
                LevelId = levelId,
                Category = new Category(BuiltInCategory.OST_Views),
            };
            string name = level.Name;
            for (int i = 1; document.AllElements.OfType<View>().Any(v => v.Name == name); i++) name = level.Name + " (" + i + ")";
            view.Name = name;
            return document.AddElement(view);
        }
    }
}
