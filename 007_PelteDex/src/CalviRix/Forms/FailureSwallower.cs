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
            // Severity is read from the whole failure set, not from each message, so a single
            // non-warning makes every message take the resolve path.
            if (failuresAccessor.GetSeverity() == FailureSeverity.Warning)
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
