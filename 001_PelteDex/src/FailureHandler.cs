using Autodesk.Revit.DB;
using System.Collections.Generic;


internal static class FailureHandler
{
    /// <summary>
    /// Warnings are deleted and resolvable errors are resolved. If any error has no resolution, the
    /// whole transaction is rolled back; otherwise it proceeds with commit.
    /// </summary>
    internal static FailureProcessingResult ResolveFailures(FailuresAccessor failuresAccessor)
    {
        IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();

        // With no messages there is nothing to handle, so Revit continues its default processing.
        if (failureMessages.Count == 0)
        {
            return FailureProcessingResult.Continue;
        }

        bool hasNonResolvableErrors = false;
        foreach (FailureMessageAccessor message in failureMessages)
        {
            FailureSeverity severity = message.GetSeverity();
            // Any severity other than Warning falls into the error branch.
            if (severity == FailureSeverity.Warning)
            {
                // Delete warnings without attempting to resolve them
                failuresAccessor.DeleteWarning(message);
            }
            else // FailureSeverity.Error
            {
                // Try to resolve errors by default resolution type (usually DetachElements).
                // If one or more error cannot be resolved, this pre-processor will request a rollback.
                if (message.HasResolutions())
                {
                    failuresAccessor.ResolveFailure(message);
                }
                else
                {
                    hasNonResolvableErrors = true;
                }
            }
        }

        // Return correct FailureProcessingResult state
        if (!hasNonResolvableErrors)
        {
            return FailureProcessingResult.ProceedWithCommit;
        }

        // SetClearAfterRollback to make sure any messages that Revit may have
        // just posted up in response to the failures  that we are rolling back do not persist
        FailureHandlingOptions failureHandlingOptions = failuresAccessor.GetFailureHandlingOptions();
        failureHandlingOptions.SetClearAfterRollback(true);
        failuresAccessor.SetFailureHandlingOptions(failureHandlingOptions);
        
        return FailureProcessingResult.ProceedWithRollBack;
    }
    /// <summary>
    /// Rolls back on any failure at all, warnings included, and clears the posted messages after
    /// the rollback. It continues only when there are no messages.
    /// </summary>
    internal static FailureProcessingResult ClearFailuresOnRollback(FailuresAccessor failuresAccessor)
    {
        IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();

        if (failureMessages.Count == 0)
        {
            return FailureProcessingResult.Continue;
        }
        
        // SetClearAfterRollback to make sure any messages that Revit may have
        // just posted up in response to the failures  that we are rolling back do not persist
        FailureHandlingOptions failureHandlingOptions = failuresAccessor.GetFailureHandlingOptions();
        failureHandlingOptions.SetClearAfterRollback(true);
        failuresAccessor.SetFailureHandlingOptions(failureHandlingOptions);

        return FailureProcessingResult.ProceedWithRollBack;
    }
}
