// Stand-in for Autodesk.Revit.DB.WorksetDefaultVisibilitySettings: per-document default visibility of worksets in new views.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    public class WorksetDefaultVisibilitySettings : Element
    {
        private static readonly ConditionalWeakTable<Document, WorksetDefaultVisibilitySettings> settings = new ConditionalWeakTable<Document, WorksetDefaultVisibilitySettings>();
        private readonly HashSet<WorksetId> hidden = new HashSet<WorksetId>();

        public static WorksetDefaultVisibilitySettings GetWorksetDefaultVisibilitySettings(Document doc)
        {
            return settings.GetValue(doc, d => new WorksetDefaultVisibilitySettings { Document = d });
        }

        public bool IsWorksetVisible(WorksetId worksetId) { return !hidden.Contains(worksetId); }

        public void SetWorksetVisibility(WorksetId worksetId, bool visible)
        {
            if (visible) hidden.Remove(worksetId); else hidden.Add(worksetId);
        }
    }
}
