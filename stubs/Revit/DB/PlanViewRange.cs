// Stand-in for Autodesk.Revit.DB.PlanViewRange: each plane of a plan view's range as a level and an offset from it.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class PlanViewRange
    {
        private readonly Dictionary<PlanViewPlane, ElementId> levels = new Dictionary<PlanViewPlane, ElementId>();
        private readonly Dictionary<PlanViewPlane, double> offsets = new Dictionary<PlanViewPlane, double>();

        // A new range has every plane on the view's level, at the host's default offsets (feet).
        internal PlanViewRange(ElementId levelId)
        {
            foreach (PlanViewPlane plane in System.Enum.GetValues(typeof(PlanViewPlane))) levels[plane] = levelId ?? ElementId.InvalidElementId;
            offsets[PlanViewPlane.TopClipPlane] = 7.5;
            offsets[PlanViewPlane.CutPlane] = 4.0;
            offsets[PlanViewPlane.BottomClipPlane] = 0.0;
            offsets[PlanViewPlane.UnderlayBottom] = 0.0;
            offsets[PlanViewPlane.ViewDepthPlane] = 0.0;
        }

        public ElementId GetLevelId(PlanViewPlane planViewPlane) { return levels[planViewPlane]; }
        public void SetLevelId(PlanViewPlane planViewPlane, ElementId levelId) { levels[planViewPlane] = levelId; }
        public double GetOffset(PlanViewPlane planViewPlane) { return offsets[planViewPlane]; }
        public void SetOffset(PlanViewPlane planViewPlane, double offset) { offsets[planViewPlane] = offset; }
    }
}
