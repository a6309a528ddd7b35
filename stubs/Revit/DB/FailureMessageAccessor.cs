// Stand-in for Autodesk.Revit.DB.FailureMessageAccessor: one posted failure.
namespace Autodesk.Revit.DB
{
    public class FailureMessageAccessor
    {
        private readonly FailureSeverity severity;
        private readonly string description;

        internal FailureMessageAccessor(FailureSeverity severity, string description)
        {
            this.severity = severity;
            this.description = description;
        }

        public FailureSeverity GetSeverity() { return severity; }
        public string GetDescriptionText() { return description; }

        // Whether the failure offers a resolution that ResolveFailure can apply.
        internal bool Resolvable { get; set; }
        public bool HasResolutions() { return Resolvable; }
    }
}
