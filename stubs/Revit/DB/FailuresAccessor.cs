// Stand-in for Autodesk.Revit.DB.FailuresAccessor: the failures posted in a transaction (the in-memory model posts none).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FailuresAccessor
    {
        private readonly List<FailureMessageAccessor> messages;
        private FailureHandlingOptions options;

        internal FailuresAccessor(Document document, IEnumerable<FailureMessageAccessor> messages, FailureHandlingOptions options = null)
        {
            Document = document;
            this.messages = messages.ToList();
            this.options = options ?? new FailureHandlingOptions();
        }

        public Document Document { get; }

        public IList<FailureMessageAccessor> GetFailureMessages() { return messages.ToList(); }

        public FailureSeverity GetSeverity()
        {
            return messages.Count == 0 ? FailureSeverity.None : messages.Max(m => m.GetSeverity());
        }

        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (failure.GetSeverity() == FailureSeverity.Warning) messages.Remove(failure);
        }

        public void DeleteAllWarnings() { messages.RemoveAll(m => m.GetSeverity() == FailureSeverity.Warning); }

        public void ResolveFailure(FailureMessageAccessor failure) { messages.Remove(failure); }

        // The options of the transaction being committed.
        public FailureHandlingOptions GetFailureHandlingOptions() { return options; }
        public void SetFailureHandlingOptions(FailureHandlingOptions options) { this.options = options ?? new FailureHandlingOptions(); }
    }
}
