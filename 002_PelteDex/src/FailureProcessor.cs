using System.Collections.Generic;
using Autodesk.Revit.DB;

/// <summary>
/// Find warnings and delete them; resolve errors where possible.
/// </summary>
internal static class FailureProcessor
{
    /// <summary>
    /// Runs as the failure step of a commit; the returned value tells Revit whether to continue,
    /// commit or roll back.
    /// </summary>
    internal static FailureProcessingResult ProcessFailures(FailuresAccessor failuresAccessor)
    {
        FailureProcessingResult f;

        IList<FailureMessageAccessor> faves = failuresAccessor.GetFailureMessages();
        if (0 == faves.Count)
        {
            f = FailureProcessingResult.Continue;
        }
        else
        {
            bool unhandled_errors_found = false;

            foreach (FailureMessageAccessor m in faves)
            {
                FailureSeverity s = m.GetSeverity();

                if (s.Equals(FailureSeverity.Warning))
                {
                    failuresAccessor.DeleteWarning(m);
                }
                else
                {
                    if (m.HasResolutions())
                    {
                        // This error can be resolved,
                        // try to resolve it the first time it is reported.

                        failuresAccessor.ResolveFailure(m);
                    }
                    else
                    {
                        // An error with no resolution cannot be fixed here, so one such error
                        // forces a rollback of the whole change.
                        unhandled_errors_found = true;
                    }
                }
            }
            if (!unhandled_errors_found)
            {
                // Reached only when every message was a warning or a resolvable error.
                f = FailureProcessingResult.ProceedWithCommit;
            }
            else
            {
                FailureHandlingOptions o = failuresAccessor.GetFailureHandlingOptions();
                // Clears the messages after rollback so the reported errors are discarded along
                // with the change.
                o.SetClearAfterRollback(true);
                failuresAccessor.SetFailureHandlingOptions(o);
                f = FailureProcessingResult.ProceedWithRollBack;
            }
        }
        return f;
    }

    /// <summary>
    /// Roll back and clear all reported failures.
    /// </summary>
    internal static FailureProcessingResult RollBackOnFailure(
      FailuresAccessor failuresAccessor)
    {
        IList<FailureMessageAccessor> faves = failuresAccessor.GetFailureMessages();

        FailureProcessingResult f;

        if (0 == faves.Count)
        {
            // With no messages there is nothing to handle, so processing continues normally.
            f = FailureProcessingResult.Continue;
        }
        else
        {
            FailureHandlingOptions o = failuresAccessor
              .GetFailureHandlingOptions();

            // Any failure at all, even a single warning, rolls the change back here.
            o.SetClearAfterRollback(true);
            failuresAccessor.SetFailureHandlingOptions(o);

            f = FailureProcessingResult.ProceedWithRollBack;
        }
        return f;
    }
}
