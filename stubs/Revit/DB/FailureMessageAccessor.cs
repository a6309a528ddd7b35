// Stand-in for Autodesk.Revit.DB.FailureMessageAccessor: one posted failure.
namespace Autodesk.Revit.DB
{
    public class FailureMessageAccessor
    {
        private readonly FailureSeverity severity;
        private readonly string description;
        private readonly bool hasResolutions;

        internal FailureMessageAccessor(FailureSeverity severity, string description, bool hasResolutions = false)
        {
            this.severity = severity;
            this.description = description;
            this.hasResolutions = hasResolutions;
        }

        public FailureSeverity GetSeverity() { return severity; }
        public string GetDescriptionText() { return description; }
        public bool HasResolutions() { return hasResolutions; }
    }
}
