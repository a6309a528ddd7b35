/*
 * Deletes each warning raised during a transaction. The first failure that is not a warning is
 * resolved and rolls back the whole transaction.
 */
using Autodesk.Revit.DB;

namespace CalviRix.Forms
{
	public class FailureSwallower : IFailuresPreprocessor
	{
		public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
		{
			var failureMessages = failuresAccessor.GetFailureMessages();
			foreach (var item in failureMessages)
			{
				if (item.GetSeverity() == FailureSeverity.Warning)
				{
					failuresAccessor.DeleteWarning(item);
				}
				else
				{
					failuresAccessor.ResolveFailure(item);
					// Any messages after this one are left unhandled.
					return FailureProcessingResult.ProceedWithRollBack;
				}
			}

			return FailureProcessingResult.Continue;
		}
	}
}
