/*
 * Two handlers for Revit failure processing, each taking the FailuresAccessor of a transaction and
 * returning how Revit should proceed. ProcessFailures deletes warnings and resolves errors that
 * offer a resolution, and rolls back only if some error had none. RollBackOnFailure rolls back
 * whenever any failure is reported. Both return Continue when nothing is reported.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

/// <summary>
/// Find warnings and delete them; resolve errors where possible.
/// </summary>
internal static class FailureProcessor
{
    /// <summary>
    /// A single error without a resolution rolls back the whole transaction, even if other messages
    /// were deleted or resolved in the same pass.
    /// </summary>
    internal static FailureProcessingResult ProcessFailures(FailuresAccessor failuresAccessor)
    {
        FailureProcessingResult result;

        IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();
        if (0 == failureMessages.Count)
        {
            result = FailureProcessingResult.Continue;
        }
        else
        {
            bool hasUnhandledErrors = false;

            foreach (FailureMessageAccessor message in failureMessages)
            {
                FailureSeverity severity = message.GetSeverity();

                // Every severity other than Warning, such as an error, goes to the else branch.
                if (severity.Equals(FailureSeverity.Warning))
                {
                    failuresAccessor.DeleteWarning(message);
                }
                else
                {
                    if (message.HasResolutions())
                    {
                        // This error can be resolved,
                        // try to resolve it the first time it is reported.

                        failuresAccessor.ResolveFailure(message);
                    }
                    else
                    {
                        // The loop keeps going, so the remaining warnings are still deleted and
                        // the resolvable errors still resolved before the rollback decision.
                        hasUnhandledErrors = true;
                    }
                }
            }
            // For example, two warnings and one resolvable error leave the flag false, so the
            // commit proceeds.
            if (!hasUnhandledErrors)
            {
                result = FailureProcessingResult.ProceedWithCommit;
            }
            else
            {
                FailureHandlingOptions options = failuresAccessor.GetFailureHandlingOptions();
                // The options are changed on a local copy and only take effect once they are
                // passed back through SetFailureHandlingOptions.
                options.SetClearAfterRollback(true);
                failuresAccessor.SetFailureHandlingOptions(options);
                result = FailureProcessingResult.ProceedWithRollBack;
            }
        }
        return result;
    }

    /// <summary>
    /// Roll back and clear all reported failures.
    /// </summary>
    internal static FailureProcessingResult RollBackOnFailure(
      FailuresAccessor failuresAccessor)
    {
        IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();

        FailureProcessingResult result;

        // Unlike ProcessFailures, even a single warning causes a rollback here.
        if (0 == failureMessages.Count)
        {
            result = FailureProcessingResult.Continue;
        }
        else
        {
            FailureHandlingOptions options = failuresAccessor
              .GetFailureHandlingOptions();

            options.SetClearAfterRollback(true);
            failuresAccessor.SetFailureHandlingOptions(options);

            result = FailureProcessingResult.ProceedWithRollBack;
        }
        return result;
    }
}
