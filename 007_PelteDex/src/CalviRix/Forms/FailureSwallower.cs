using Autodesk.Revit.DB;

namespace CalviRix.Forms;

/// <summary>
/// Dismisses warnings and resolves errors so a model save can go on without prompting the user.
/// </summary>
public class FailureSwallower : IFailuresPreprocessor
{
    public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
    {
        foreach (FailureMessageAccessor failureMessage in failuresAccessor.GetFailureMessages())
        {
            // Severity is read from each message, so warnings are deleted and only
            // non-warnings take the resolve path.
            if (failureMessage.GetSeverity() == FailureSeverity.Warning)
            {
                failuresAccessor.DeleteWarning(failureMessage);
                continue;
            }
            failuresAccessor.ResolveFailure(failureMessage);
            // Returns after resolving one message; later messages are not touched in this pass.
            return FailureProcessingResult.ProceedWithCommit;
        }
        return FailureProcessingResult.Continue;
    }
}
